/*
 * Base class for xUnit tests that play the game by sending text commands to Game.Command and
 * reading the engine's output from a shared log. The constructor sends Engine.Out into the log,
 * zeroes two static level counters and fixes RANDOM_SEED. Dispose resets the engine, gives output
 * back to the console, stops any server and clears the sign-in and scores settings. Tests that
 * need scores call Serve before Start or ToMenu, then use Do and the lookup helpers. Test
 * parallelization is turned off because all tests share static engine state and process
 * environment variables.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through host/'s scenes and commands, one new start a test.
public abstract class Play : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    protected HttpListener server;
    protected string url;

    protected Play()
    {
        Engine.Out = log;
        // Static fields keep their values across tests in one process, so zeroing them makes each
        // test load its levels as if for the first time.
        instanciateSondScript.levelsLoaded = 0;
        banner.levelsLoaded = 0;
        Environment.SetEnvironmentVariable("RANDOM_SEED", "1");
    }

    // The score server stand-in on a free port, where the game's addresses point.
    protected void Serve()
    {
        // Port 0 lets the OS choose an unused port. The listener is stopped once the port is read
        // so that the HTTP server can bind it.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        url = "http://localhost:" + ((IPEndPoint)free.LocalEndpoint).Port + "/unity_test/";
        free.Stop();
        Environment.SetEnvironmentVariable("SCORES_URL", url);
        server = ScoreServer.Server.Start(url);
    }

    protected void SignIn(string id, string name)
    {
        Environment.SetEnvironmentVariable("FB_USER_ID", id);
        Environment.SetEnvironmentVariable("FB_USER_NAME", name);
        Do("click Facebook bntconnect Menu", "wait 0.5");
    }

    protected string Ranking()
    {
        return new WWW(url + "ranking.php").text;
    }

    protected void Start(bool fighters = false)
    {
        Game.Start(fighters);
    }

    protected void ToMenu(bool fighters = false)
    {
        Start(fighters);
        Do("click Skip skipMovie", "wait 0.1");
    }

    // Through the menu to Combat, playing the chosen side.
    protected void ToCombat(bool fighters = false, string side = "Chadleya")
    {
        ToMenu(fighters);
        Do("click Menu FightyBtn", "wait 0.5", "click Menu " + side, "wait 2");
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

    protected static string State(string name)
    {
        return Get<Animator>(name).CurrentState;
    }

    protected static bool Shown(string name)
    {
        // This is false both when no object has the name and when every object with it is
        // inactive.
        return Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        Engine.Out = Console.Out;
        // The server is null unless Serve was called.
        server?.Stop();
        // Clearing these stops the next test from inheriting a server address or a signed-in user.
        // RANDOM_SEED is not cleared here because the constructor sets it again.
        foreach (string setting in new[] { "SCORES_URL", "FB_USER_ID", "FB_USER_NAME" })
        {
            Environment.SetEnvironmentVariable(setting, null);
        }
    }
}
