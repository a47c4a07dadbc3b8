using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The fighters' Combat: the fighters stand on no ground (no gravity), between two low borders
    // that stop a fighter stepping back, below the height where the projectiles fly.
    public static void Fighters()
    {
        RuntimeAnimatorController moves = new RuntimeAnimatorController("idle");
        foreach (string state in new[] { "idle", "walk", "gardeBas", "gardeHaut", "loose", "win" })
        {
            moves.State(state, 1f, true);
        }
        foreach (string state in new[] { "atkrp1", "atkrp2", "reaction", "esquive" })
        {
            moves.State(state, 0.5f, false);
        }
        foreach (string state in new[] { "atkad1", "atkad2" })
        {
            moves.State(state, 0.6f, false).events.Add(new KeyValuePair<float, string>(0.3f, "adhreb"));
        }
        GameObject chadlia = Fighter("chadlia", -1.5f, moves);
        GameObject monjeya = Fighter("monjeya", 2.5f, moves);
        monjeya.transform.localScale = new Vector3(-1, 1, 1);
        foreach (float x in new[] { -5.5f, 3.5f })
        {
            Add<BoxCollider2D>(Make("Border"), "offset", new Vector2(x, 1), "size", new Vector2(1, 2));
        }

        Image info = Picture("Info");
        info.enabled = false;
        Text[] stats = { Label("TimeStat"), Label("ScoreStat"), Label("HealthStat") };
        Array.ForEach(stats, t => t.enabled = false);
        Add<GameManager>(Make("GameManager"), "players", new[] { chadlia, monjeya }, "clock", Label("Clock", null, "100"),
            "scoreLabels", new[] { Label("ChadliaScore", null, "0"), Label("MonjeyaScore", null, "0") },
            "healthBar", new[] { Picture("ChadliaHealth"), Picture("MonjeyaHealth") }, "info", info, "stats", stats);
    }

    // Made before GameManager, whose Awake adds PlayerScript or AIScript to each fighter.
    static GameObject Fighter(string name, float x, RuntimeAnimatorController moves)
    {
        GameObject go = Make(name);
        go.transform.position = new Vector3(x, 0, 0);
        Add<SpriteRenderer>(go, "sprite", new Sprite(name));
        Add<Animator>(go, "runtimeAnimatorController", moves);
        Add<Rigidbody2D>(go, "gravityScale", 0f);
        Add<BoxCollider2D>(go, "size", new Vector2(1, 4), "offset", new Vector2(0, 2));
        Add<AudioSource>(go);
        Add<SpecialStrikes>(go, "specials", new[] { Shot(name + "Shot1"), Shot(name + "Shot2") });
        Add<SpecialSound>(go, "sounds_", new[] { new AudioClip(name + "Shot1"), new AudioClip(name + "Shot2") });
        return go;
    }

    static GameObject Shot(string name)
    {
        GameObject go = Make(name);
        Add<ParticleScript>(go);
        Add<BoxCollider2D>(go, "isTrigger", true, "size", new Vector2(0.5f, 0.5f));
        return Engine.Prefab(go);
    }
}
