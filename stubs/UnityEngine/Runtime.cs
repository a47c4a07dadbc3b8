// Stand-in for the Unity engine: time, input, settings, logging, screen, audio, textures,
// yield instructions and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static float deltaTime { get { return Engine.Step * timeScale; } }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> down = new HashSet<string>(), next = new HashSet<string>();

        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void PressKey(string key) { next.Add(key); }

        internal static void NextFrame()
        {
            down = next;
            next = new HashSet<string>();
        }

        internal static void Reset()
        {
            axes.Clear();
            down.Clear();
            next.Clear();
        }

        /// <summary>
        /// Gives the set value at once; Unity's GetAxis eases keyboard axes toward their target
        /// over several frames.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static bool GetKeyDown(string name) { return down.Contains(name); }
    }

    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, int> prefs = new SortedDictionary<string, int>();

        public static IDictionary<string, int> All { get { return prefs; } }

        public static int GetInt(string key)
        {
            int value;
            return prefs.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value) { prefs[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Out.WriteLine(message); }
        public static void LogError(object message) { Engine.Out.WriteLine("Error: " + message); }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width, height;
        public static bool fullScreen;
        public static Resolution currentResolution;

        internal static void Reset()
        {
            width = 1024;
            height = 768;
            fullScreen = false;
            currentResolution = new Resolution { width = 1920, height = 1080 };
        }

        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
        }
    }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        public static Texture2D texture { get; internal set; }

        public static void SetCursor(Texture2D tex, Vector2 hotspot, CursorMode mode) { texture = tex; }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void Quit() { Engine.Quit = true; }
    }

    public static class GUI
    {
        public static readonly List<Texture> drawn = new List<Texture>();

        public static void DrawTexture(Rect position, Texture image) { drawn.Add(image); }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject go = Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) : base(name) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }

        public void Play() { isPlaying = true; }
        /// <summary>
        /// volumeScale is ignored and nothing is played. isPlaying, once Play sets it, never turns
        /// false, while in Unity it does when the clip ends or is stopped.
        /// </summary>
        public void PlayOneShot(AudioClip shot, float volumeScale) { lastOneShot = shot; }
    }

    public class Texture : Object
    {
        public Texture(string name) : base(name) { }
    }

    public class Texture2D : Texture
    {
        public Texture2D(string name) : base(name) { }
    }

    public class Sprite : Object
    {
        public Sprite(string name) : base(name) { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite(texture.name);
        }
    }

    public class YieldInstruction
    {
        internal virtual bool keepWaiting { get { return false; } }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitUntil : YieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }

        internal override bool keepWaiting { get { return !predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool isDone;

        /// <summary>
        /// Only 0 or 1; Unity reports fractions in between while the scene loads.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0; } }

        internal override bool keepWaiting { get { return !isDone; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get { return Engine.SceneName; } }
        public string path { get { return "Assets/Scenes/" + name + ".unity"; } }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestLoad(sceneName); }
        /// <summary>
        /// index is ignored and the current scene is returned; Unity returns the loaded scene at
        /// that index.
        /// </summary>
        public static Scene GetSceneAt(int index) { return new Scene(); }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) { return UnityEngine.Input.GetAxis(name); }
    }
}
