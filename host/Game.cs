// The host's part: registers the scenes, loads Intro and carries out the typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    public static string ScoresUrl { get { return Environment.GetEnvironmentVariable("SCORES_URL") ?? "http://localhost/unity_test/"; } }

    public static void Start(bool fighters)
    {
        Engine.Reset();
        Engine.RegisterScene("Intro", Scenes.Intro);
        Engine.RegisterScene("Menu", Scenes.Menu);
        Engine.RegisterScene("Combat", fighters ? (Action)Scenes.Fighters : Scenes.Platformer);
        Engine.RegisterScene("AfterGame", Scenes.AfterGame);
        Engine.LoadNow("Intro");
    }

    // A name that matches no active object is a typing slip: logged, and the next command goes on.
    public static void Command(string line)
    {
        try
        {
            Run(line);
        }
        catch (ArgumentException e)
        {
            Debug.LogError(e.Message);
        }
    }

    static void Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "key":
                Input.PressKey(words[1]);
                break;
            case "axis":
                Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "click":
                Click(words[1], words[2], words.Length > 3 ? words[3] : null);
                break;
            case "hover":
            case "unhover":
                Engine.Send(Find(words[1]), words[0] == "hover" ? "OnMouseEnter" : "OnMouseExit");
                break;
            case "show":
                Engine.Out.Write(Show());
                break;
            default:
                Debug.LogError("unknown command " + words[0]);
                break;
        }
    }

    public static GameObject Find(string name)
    {
        GameObject go = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        if (go == null)
        {
            throw new ArgumentException("no active object named " + name);
        }
        return go;
    }

    // What a UI button does: calls a public method of a component on the object.
    static void Click(string name, string method, string argument)
    {
        GameObject go = Find(name);
        foreach (Component c in go.GetComponents<Component>())
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (m != null)
            {
                object[] args = m.GetParameters().Select(p => (object)Find(argument).GetComponent(p.ParameterType)).ToArray();
                Engine.Call(c, m, args);
                return;
            }
        }
        Debug.LogError(name + " has no " + method);
    }

    public static string Show()
    {
        StringBuilder s = new StringBuilder("scene " + Engine.SceneName + "\n");
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            StringBuilder line = new StringBuilder();
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled)
            {
                line.Append(" text \"" + text.text + "\"");
            }
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled)
            {
                line.Append(" image " + (image.sprite == null ? "none" : image.sprite.name) + " fill " + F(image.fillAmount) + " alpha " + F(image.canvasRenderer.GetAlpha() * image.color.a));
            }
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null)
            {
                line.Append(" sprite " + (sprite.enabled ? "shown" : "hidden") + " color " + sprite.color + " order " + sprite.sortingOrder);
            }
            Animator animator = go.GetComponent<Animator>();
            if (animator != null && animator.CurrentState != null)
            {
                line.Append(" animator " + animator.CurrentState);
            }
            if (go.GetComponent<Rigidbody2D>() != null)
            {
                line.Append(" position " + go.transform.position);
            }
            AudioSource audio = go.GetComponent<AudioSource>();
            if (audio != null && audio.clip != null)
            {
                line.Append(" audio " + audio.clip.name + (audio.isPlaying ? " playing" : " stopped") + " volume " + F(audio.volume));
            }
            if (audio != null && audio.lastOneShot != null)
            {
                line.Append(" sound " + audio.lastOneShot.name);
            }
            if (line.Length > 0)
            {
                s.Append("  " + go.name + ":" + line + "\n");
            }
        }
        s.Append("cursor " + (Cursor.texture == null ? "none" : Cursor.texture.name) + "\n");
        s.Append("screen " + (Screen.fullScreen ? "fullscreen " : "windowed ") + Screen.width + "x" + Screen.height + "\n");
        s.Append("prefs" + string.Concat(PlayerPrefs.All.Select(p => " " + p.Key + "=" + p.Value)) + "\n");
        return s.ToString();
    }

    static string F(float f)
    {
        return f.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
