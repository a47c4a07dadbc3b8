using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through host/'s scenes and commands, one new start a test.
public abstract class Play : IDisposable
{
    protected readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Engine.Out = log;
        instanciateSondScript.k = 0;
        banner.k = 0;
        Environment.SetEnvironmentVariable("RANDOM_SEED", "1");
    }

    protected void Start(bool fighters = false)
    {
        Game.Start(fighters);
    }

    protected void ToMenu()
    {
        Start();
        Do("click Skip skipMovie", "wait 0.1");
    }

    protected void Do(params string[] commands)
    {
        foreach (string c in commands)
        {
            Game.Command(c);
        }
    }

    protected static T Get<T>(string name)
    {
        return Game.Find(name).GetComponent<T>();
    }

    protected static bool Shown(string name)
    {
        return Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        Engine.Out = Console.Out;
    }
}
