// Stand-in for the Unity engine: objects, GameObjects, components and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model: a destroyed object compares equal to null, a GameObject keeps
    /// its Transform as its first component, and messages and object lifetimes go through Engine.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public Object() { }

        public Object(string name)
        {
            this.name = name;
        }

        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            // Only GameObjects can be destroyed here; passing a component throws
            // InvalidCastException, where Unity removes just that component.
            Engine.Destroy((GameObject)obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = (target as GameObject) ?? ((Component)target).gameObject;
            // A child object marks its root as kept, while Unity ignores DontDestroyOnLoad on a
            // non-root object and logs a warning.
            go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Instantiate(original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Engine.Instantiate(original);
            ((copy as GameObject) ?? ((Component)(Object)copy).gameObject).transform.position = position;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, inScene = true, keep;

        public GameObject(string name) : base(name)
        {
            AddComponent(typeof(Transform));
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool messages = inScene && !Engine.building;
            List<GameObject> before = Engine.Tree(this).Where(o => o.activeInHierarchy).ToList();
            if (!value && messages)
            {
                before.ForEach(o => Engine.Deactivate(o));
            }
            active = value;
            if (value && messages)
            {
                Engine.Tree(this).Where(o => o.activeInHierarchy && !before.Contains(o)).ToList().ForEach(o => Engine.Activate(o));
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (inScene && !Engine.building && activeInHierarchy)
            {
                Engine.Wake(c);
            }
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectF;

        public GameObject gameObject { get { return gameObjectF; } internal set { gameObjectF = value; } }
        public Transform transform { get { return gameObjectF.transform; } }
        public string tag { get { return gameObjectF.tag; } set { gameObjectF.tag = value; } }
        public override string name { get { return gameObjectF.name; } set { gameObjectF.name = value; } }

        public T GetComponent<T>()
        {
            return gameObjectF.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal Vector3 local, scale = new Vector3(1, 1, 1), euler;
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Transform root { get { return parentT == null ? this : parentT.root; } }

        public Vector3 position
        {
            get
            {
                if (parentT == null)
                {
                    return local;
                }
                Vector3 p = parentT.position, s = parentT.localScale;
                // Parent rotation is left out, unlike Unity, so Rotate never moves children.
                return new Vector3(p.x + s.x * local.x, p.y + s.y * local.y, p.z + s.z * local.z);
            }
            set
            {
                if (parentT == null)
                {
                    local = value;
                    return;
                }
                Vector3 p = parentT.position, s = parentT.localScale;
                local = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, (value.z - p.z) / s.z);
            }
        }

        public Transform parent
        {
            get { return parentT; }
            set
            {
                Vector3 world = position;
                if (parentT != null)
                {
                    parentT.children.Remove(this);
                }
                parentT = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = world;
            }
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }

        public void Rotate(float x, float y, float z)
        {
            euler = new Vector3((euler.x + x) % 360, (euler.y + y) % 360, (euler.z + z) % 360);
        }

        public Transform Find(string n)
        {
            // Matches direct children by name only; Unity's Find also accepts a slash-separated
            // path.
            return children.FirstOrDefault(c => c.name == n);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledF = true;

        public bool enabled
        {
            get { return enabledF; }
            set
            {
                if (enabledF == value)
                {
                    return;
                }
                enabledF = value;
                if (gameObject.inScene && gameObject.activeInHierarchy && ((this as MonoBehaviour)?.awoken ?? false))
                {
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
        }

        public void StopAllCoroutines()
        {
            Engine.routines.ForEach(r => r.done |= r.owner == this);
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(i => i.owner == this);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }
    }

    public class Coroutine { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent adds no required component here, unlike Unity.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}
