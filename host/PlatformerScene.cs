using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;

public static partial class Scenes
{
    // The platformer fight: ground from x -11 to 11 with its top at y 0 (layer 8), a border at each
    // end low enough for a jump to clear and wider than AiEnemy's one-unit step, and the Restarter
    // below. Bodies are 1 x 2 units.
    public static void Platformer()
    {
        GameObject ground = Solid(Make("Ground"), 0, -0.5f, 22, 1);
        ground.layer = 8;
        Solid(Make("BorderLeft"), -10, 1.25f, 2, 2.5f).tag = "bordure";
        Solid(Make("BorderRight"), 10, 1.25f, 2, 2.5f).tag = "bordure";
        Add<Restarter>(Solid(Make("Restarter"), 0, -4, 60, 2, true));

        RuntimeAnimatorController controller = new RuntimeAnimatorController("idle");
        controller.State("idle", 1, true);
        controller.State("jump2", 1, true, "!Ground");
        controller.State("attak1", 0.7f, false, "attak1");
        controller.State("attak2", 0.7f, false, "attak2");
        controller.State("attackRpA1", 1, false, "attackA1");
        controller.State("attackRpA2", 1, false, "attackA2");
        controller.State("diffence", 0.8f, false, "garde");
        controller.State("diffenceDown", 0.8f, false, "gardeDown");
        controller.State("reaction", 0.4f, false, "reaction");
        controller.State("GameOver", 1, false, "GameOver");
        controller.State("win", 1, true, "win");
        controller.State("lose", 1, true, "lose");
        GameObject chadlia = Brawler("chadlia", 0, controller, "seau", "spon");
        GameObject monjeya = Brawler("monjeya", 1, controller, "pong", "kobk");
        chadlia.GetComponent<PlatformerCharacter2D>().m_otherPlayer = monjeya;
        monjeya.GetComponent<PlatformerCharacter2D>().m_otherPlayer = chadlia;

        GameObject hud = Make("HUD", null, false);
        foreach (string button in new[] { "AttackButton", "AttackApButton", "GuardButton", "GuardDownButton" })
        {
            Picture(button, hud);
        }
        Image ko = Hidden(Picture("KO"));
        RuntimeAnimatorController koController = new RuntimeAnimatorController("none");
        koController.State("none", 1, true);
        koController.State("ko", 1, true, "ko");
        Add<Animator>(ko.gameObject, "runtimeAnimatorController", koController);

        GameObject board = Make("score");
        Add<AudioSource>(board);
        Add<score>(board, "timeGame", Label("Time", null, "100"), "jaugeMonjeya", Picture("GaugeMonjeya"), "jaugeChadlia", Picture("GaugeChadlia"),
            "scoreTextMonjeya", Label("ScoreMonjeya"), "scoreTextChadlia", Label("ScoreChadlia"), "panel", Hidden(Picture("Panel")),
            "puissanceText", Hidden(Label("Power")), "resistanceText", Hidden(Label("Resistance")), "temptext", Hidden(Label("TimeUsed")),
            "monjeya", monjeya, "chadlia", chadlia, "monjeyaWinSound", new AudioClip("monjeyaWin"), "chadliaWinSound", new AudioClip("chadliaWin"),
            "KO", ko.gameObject, "KOSound", new AudioClip("KO"));
        Add<mobilebtn>(board, "hud", hud);
    }

    // A character standing on the ground: chadlia on the left facing right, monjeya on the right
    // facing left. The rays and attack positions sit outside its own collider.
    static GameObject Brawler(string name, int id, RuntimeAnimatorController controller, string tag1, string tag2)
    {
        GameObject go = Make(name);
        go.tag = "Player";
        go.transform.position = new Vector3(id == 0 ? -3 : 3, 1, 0);
        go.transform.localScale = new Vector3(id == 0 ? 1 : -1, 1, 1);
        Add<SpriteRenderer>(go, "sprite", new Sprite(name), "sortingOrder", 1);
        Add<Animator>(go, "runtimeAnimatorController", controller);
        Add<Rigidbody2D>(go);
        Add<BoxCollider2D>(go, "size", new Vector2(1, 2));
        AudioSource source = Add<AudioSource>(go);
        Spot("GroundCheck", go, 0, -1);
        Transform forward = Spot("RayTransformForward", go, 0.6f, 0), back = Spot("RayTransformBack", go, -0.6f, 0);
        Transform attack1 = Spot("positionAttak1", go, 0.9f, 0.2f), attack2 = Spot("positionAttak2", go, 0.9f, -0.2f);
        Add<PlatformerCharacter2D>(go, "playerId", id, "attack1Object", Thrown(name + "Attack1", tag1), "attack2Object", Thrown(name + "Attack2", tag2),
            "attakApPos", Spot("attakApPos", go, 0.9f, 0), "attack1effect", Vfx(name + "Attack1Fx", 0.8f), "attackAp11effect", Vfx(name + "AttackAp1Fx", 0.5f),
            "attackAp2effect", Vfx(name + "AttackAp2Fx", 0.5f), "effecColortAttack1", new Color(1, 0.6f, 0.6f), "RayTransformForward", forward,
            "RayTransformBack", back, "positionAttak1", attack1, "positionAttak2", attack2, "attack1Sound", new AudioClip(name + "Attack1"),
            "attack2Sound", new AudioClip(name + "Attack2"), "attackA1Sound", new AudioClip(name + "AttackAp1"), "attackA2Sound", new AudioClip(name + "AttackAp2"),
            "winSound", new AudioClip(name + "Win"), "m_WhatIsGround", (LayerMask)(1 << 8), "m_distanceAttackAp", 2f);
        Add<Platformer2DUserControl>(go, "layer", (LayerMask)1);
        Add<AiEnemy>(go, "playerId", id, "RayTransformBack", back, "RayTransformForward", forward, "positionAttak1", attack1, "positionAttak2", attack2);
        Add<collusion>(go, "dammageSound", new[] { new AudioClip(name + "Hurt1"), new AudioClip(name + "Hurt2") }, "skiveSound", new[] { new AudioClip(name + "Dodge") },
            "FxSabouna", Vfx("FxSabouna", 0.5f), "FxPong", Vfx("FxPong", 0.5f), "source", source);
        return go;
    }

    // A thrown object: flies without gravity and hits through its trigger, on the layer that rays
    // ignore.
    static GameObject Thrown(string name, string tag)
    {
        GameObject go = Vfx(name, 2);
        go.tag = tag;
        go.layer = 2;
        Add<Rigidbody2D>(go, "gravityScale", 0f);
        Add<BoxCollider2D>(go, "size", new Vector2(0.5f, 0.5f), "isTrigger", true);
        return go;
    }

    static GameObject Vfx(string name, float time)
    {
        GameObject go = Make(name);
        Add<SpriteRenderer>(go, "sprite", new Sprite(name));
        Add<DestroyFX>(go, "time", time);
        return Engine.Prefab(go);
    }

    static GameObject Solid(GameObject go, float x, float y, float width, float height, bool trigger = false)
    {
        go.transform.position = new Vector3(x, y, 0);
        Add<BoxCollider2D>(go, "size", new Vector2(width, height), "isTrigger", trigger);
        return go;
    }

    static Transform Spot(string name, GameObject parent, float x, float y)
    {
        Transform t = Make(name, parent).transform;
        t.localPosition = new Vector3(x, y, 0);
        return t;
    }

    static T Hidden<T>(T graphic) where T : Behaviour
    {
        graphic.enabled = false;
        return graphic;
    }
}
