// Stand-in for the Unity engine: an Animator that plays the states of a controller the host gives.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
        public bool loop;
        // Animation events: the time in the clip and the method sent to the GameObject.
        public readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();

        public AnimationClip(string name, float length, bool loop) : base(name)
        {
            this.length = length;
            this.loop = loop;
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public string defaultState;
        public readonly Dictionary<string, AnimationClip> states = new Dictionary<string, AnimationClip>();
        // The trigger or bool parameter that plays a state; "!name" plays it while the bool name is false.
        public readonly Dictionary<string, string> transitions = new Dictionary<string, string>();

        public RuntimeAnimatorController(string defaultState) : base(defaultState)
        {
            this.defaultState = defaultState;
        }

        public AnimationClip State(string name, float length, bool loop, string parameter = null)
        {
            states[name] = new AnimationClip(name, length, loop);
            if (parameter != null)
            {
                transitions[parameter] = name;
            }
            return states[name];
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) { return state == name; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        internal string state;
        internal float stateTime;
        string next;
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public string CurrentState { get { return state ?? runtimeAnimatorController?.defaultState; } }

        // The state asked for starts at the Animator's next step, after the scripts' Update.
        public void CrossFade(string stateName, float transitionDuration)
        {
            next = stateName;
        }

        void Play(string stateName)
        {
            state = stateName;
            stateTime = 0f;
        }

        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        public void SetFloat(string name, float value) { floats[name] = value; }

        public void SetBool(string name, bool value)
        {
            bool old;
            bools.TryGetValue(name, out old);
            bools[name] = value;
            if (value != old)
            {
                triggers.Add(value ? name : "!" + name);
            }
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = CurrentState };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            AnimationClip clip;
            if (runtimeAnimatorController == null || !runtimeAnimatorController.states.TryGetValue(CurrentState, out clip))
            {
                return new AnimatorClipInfo[0];
            }
            return new[] { new AnimatorClipInfo { clip = clip } };
        }

        internal static void UpdateAll(List<Animator> animators)
        {
            animators.Where(a => a.enabled).ToList().ForEach(a => a.Step());
        }

        void Step()
        {
            RuntimeAnimatorController controller = runtimeAnimatorController;
            if (next != null)
            {
                Play(next);
                next = null;
            }
            if (controller == null)
            {
                return;
            }
            foreach (string trigger in triggers.Where(t => controller.transitions.ContainsKey(t)).ToList())
            {
                triggers.Remove(trigger);
                Play(controller.transitions[trigger]);
            }
            if (controller.transitions.Any(t => t.Value == CurrentState && t.Key.StartsWith("!") && GetBool(t.Key.Substring(1))))
            {
                Play(controller.defaultState);
            }
            AnimationClip clip;
            if (speed == 0 || !controller.states.TryGetValue(CurrentState, out clip))
            {
                return;
            }
            float from = stateTime;
            stateTime += Time.deltaTime * speed;
            foreach (KeyValuePair<float, string> e in clip.events.Where(e => e.Key >= from && e.Key < stateTime))
            {
                Engine.Send(gameObject, e.Value);
            }
            if (!clip.loop && stateTime >= clip.length)
            {
                Play(controller.defaultState);
            }
        }
    }
}
