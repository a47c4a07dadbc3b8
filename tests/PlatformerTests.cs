/*
 * Plays Combat in its platformer mode, ToCombat(false, side). Chadlia is moved by
 * Platformer2DUserControl and on-screen buttons, and the score singleton holds both fighters'
 * health and scores. Fight loads the match and caches score.Instance and both transforms, so each
 * test calls it first, and calls it again to reach a newly loaded scene. Until advances game time
 * step by step until a condition holds or time runs out, and Thrown finds a projectile by its tag.
 * The tests cover movement, throws, guards, the AI, the clock, the knockout sequence and the
 * end-of-match stats.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;
using Xunit;

public class PlatformerTests : Play
{
    /// <summary>
    /// Filled by Fight; after a reload they still point at the previous scene's objects until Fight
    /// runs again.
    /// </summary>
    score board;
    Transform chadlia, monjeya;

    void Fight(string side = "Chadleya")
    {
        ToCombat(false, side);
        board = score.Instance;
        chadlia = Game.Find("chadlia").transform;
        monjeya = Game.Find("monjeya").transform;
    }

    /// <summary>
    /// Sends "wait 0.02" while the condition is false, counting each wait as Engine.Step toward the
    /// limit, and returns the condition's final value, so false means it timed out. If Step is
    /// 0.02, a limit of 1 s allows 50 waits.
    /// </summary>
    bool Until(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += Engine.Step)
        {
            Do("wait 0.02");
        }
        return done();
    }

    static GameObject Thrown(params string[] tags)
    {
        // The first live object whose tag is one of tags, or null when there is none.
        return Engine.Objects.FirstOrDefault(o => tags.Contains(o.tag));
    }

    static string Label(string name)
    {
        return Get<Text>(name).text;
    }

    [Fact]
    public void ChadliaWalksAndJumpsBackToTheGround()
    {
        Fight();
        float x = chadlia.position.x;
        Do("axis Horizontal 1", "wait 1", "axis Horizontal 0");
        Assert.True(chadlia.position.x > x + 2);
        // Jumping for 0.3 s lifts her above height 2; 2 s later she is resting at height 1 again,
        // to two decimals.
        Do("axis Vertical 1", "wait 0.3", "axis Vertical 0");
        Assert.True(chadlia.position.y > 2);
        Do("wait 2");
        Assert.Equal(1, chadlia.position.y, 2);
    }

    [Fact]
    public void TheAiStaysOnItsSideWhileChadliaJumpsInFrontOfIt()
    {
        Fight();
        Do("axis Horizontal 1", "wait 1", "axis Horizontal 0", "axis Vertical 1", "wait 0.1", "axis Vertical 0");
        // Waits until the AI passes her or she lands, then requires the AI to still be on her
        // right.
        Assert.True(Until(() => monjeya.position.x < chadlia.position.x || chadlia.position.y < 1.1f, 2));
        Assert.True(monjeya.position.x > chadlia.position.x);
    }

    [Fact]
    public void ThrownObjectsHitMonjeyaOrTheAiGuardsAboutSevenInTen()
    {
        Fight();
        int hits = 0, guards = 0, dodges = 0;
        // Each of ten throws must put a seau or spon projectile out within 1 s. Once it is gone,
        // unchanged health counts as a guard, and a drop of 5 counts as a hit.
        for (int i = 0; i < 10; i++)
        {
            int health = board.monjeyaHealth;
            Do("click chadlia AttackBtn");
            Assert.True(Until(() => Thrown("seau", "spon") != null, 1));
            Assert.StartsWith("attak", State("chadlia"));
            GameObject thrown = Thrown("seau", "spon");
            Assert.True(Until(() => !thrown, 1));
            if (board.monjeyaHealth == health)
            {
                guards++;
                Assert.Equal("diffence", State("monjeya"));
                dodges += Get<AudioSource>("monjeya").clip.name == "monjeyaDodge" ? 1 : 0;
            }
            else
            {
                hits++;
                Assert.Equal(health - 5, board.monjeyaHealth);
                Assert.Equal(board.monjeyaHealth / 100f, Get<Image>("GaugeMonjeya").fillAmount);
                // Each hit adds 50 to the shown score, so after 2 hits it reads "score:100".
                Assert.Equal("score:" + hits * 50, Label("ScoreChadlia"));
            }
            Do("wait 1");
        }
        // Between 4 and 9 of the 10 throws must be guarded, and more than half of the guards must
        // use monjeyaDodge: with 7 guards, 7 / 2 is 3, so at least 4 dodges.
        Assert.InRange(guards, 4, 9);
        Assert.True(dodges > guards / 2);
    }

    [Fact]
    public void CloseAttackCostsMonjeyaTenAndGivesChadliaHundred()
    {
        Fight();
        Platformer2DUserControl control = Get<Platformer2DUserControl>("chadlia");
        // From the starting gap a close attack misses and health stays 100.
        Do("click chadlia AttackAPBtn", "wait 0.1");
        Assert.Equal(100, board.monjeyaHealth);
        Do("axis Horizontal 1");
        // She walks in until the control's lastDistance drops under 2; the close attack then costs
        // 10 and gives "score:100".
        Assert.True(Until(() => control.lastDistance < 2, 3));
        Do("axis Horizontal 0", "click chadlia AttackAPBtn", "wait 0.1");
        Assert.Equal(90, board.monjeyaHealth);
        Assert.Equal(0.9f, Get<Image>("GaugeMonjeya").fillAmount);
        Assert.Equal("score:100", Label("ScoreChadlia"));
    }

    [Theory]
    [InlineData("UpBtn", "diffence")]
    [InlineData("DownBtn", "diffenceDown")]
    public void AGuardTakesAHitForNothing(string button, string state)
    {
        Fight();
        // Waits up to 5 s for the AI to throw a pong or kobk. UpBtn gives the high guard diffence
        // and DownBtn the low guard diffenceDown, and either one keeps Chadlia's health unchanged.
        Assert.True(Until(() => Thrown("pong", "kobk") != null, 5));
        GameObject thrown = Thrown("pong", "kobk");
        int health = board.ChadliaaHealth;
        Do("click chadlia " + button, "wait 0.02");
        Assert.Equal(state, State("chadlia"));
        Assert.True(Until(() => !thrown, 1));
        Assert.Equal(health, board.ChadliaaHealth);
    }

    [Fact]
    public void TheAiWalksInAndItsHitsCostChadlia()
    {
        Fight();
        Assert.InRange(monjeya.position.x - chadlia.position.x, 1.8f, 3.5f);
        Assert.True(Until(() => board.ChadliaaHealth < 100, 10));
        Assert.Equal(board.ChadliaaHealth / 100f, Get<Image>("GaugeChadlia").fillAmount);
        // ScoreMonjeya shows ten per point of health Chadlia has lost, so health 95 reads
        // "score:50".
        Assert.Equal("score:" + (100 - board.ChadliaaHealth) * 10, Label("ScoreMonjeya"));
        // Out of the AI's forward ray for a jump, then back in range: the AI attacks again.
        Do("axis Vertical 1", "wait 0.1", "axis Vertical 0");
        Assert.True(Until(() => chadlia.position.y > 2.5f, 1));
        Assert.True(Until(() => chadlia.position.y < 1.1f, 3));
        int health = board.ChadliaaHealth;
        Assert.True(Until(() => board.ChadliaaHealth < health, 10));
    }

    [Fact]
    public void TimeCountsDownToZeroAndTheFightGoesOn()
    {
        Fight();
        Text time = Get<Text>("Time");
        int t = int.Parse(time.text);
        Do("wait 1");
        // The Time label drops by one each second.
        Assert.Equal((t - 1).ToString(), time.text);
        // 200 rounds of 0.5 s run 100 s with UpBtn clicked each time. The clock stops at 0, yet
        // the AI still lands hits and the scene stays Combat.
        for (int i = 0; i < 200; i++)
        {
            Do("click chadlia UpBtn", "wait 0.5");
        }
        Assert.Equal("0", time.text);
        int health = board.ChadliaaHealth;
        Assert.True(Until(() => board.ChadliaaHealth < health, 10));
        Assert.Equal("Combat", Engine.SceneName);
    }

    [Fact]
    public void AKnockoutEndsTheMatchAndLoadsAfterGame()
    {
        Fight();
        float x = 0;
        // Walks toward Monjeya until within 1.9 units and close-attacks every step, until she
        // falls or 60 s pass; x keeps her position from the last step before the knockout.
        while (board.monjeyaHealth > 0 && Time.time < 60)
        {
            float dx = monjeya.position.x - chadlia.position.x;
            x = monjeya.position.x;
            Do("axis Horizontal " + (Math.Abs(dx) < 1.9f ? 0 : Math.Sign(dx)), "click chadlia AttackAPBtn", "wait 0.02");
        }
        Do("axis Horizontal 0");
        Assert.True(Get<Image>("KO").enabled);
        Assert.Equal("ko", State("KO"));
        Assert.Equal("KO", Get<AudioSource>("score").clip.name);
        Assert.Equal(0, PlayerPrefs.GetInt("Winner"));
        Assert.False(Get<Platformer2DUserControl>("chadlia").enabled);
        // After the knockout Monjeya has moved about 1 unit opposite to the way her localScale.x
        // points.
        Assert.InRange((monjeya.position.x - x) * monjeya.localScale.x, -1.1f, -0.9f);
        // lose plays at 0.6 s, win and chadliaWin at 2.5 s, and the stats Panel replaces KO at 3.5
        // s.
        Do("wait 0.6");
        Assert.Equal("lose", State("monjeya"));
        Do("wait 1.9");
        Assert.Equal("win", State("chadlia"));
        Assert.Equal("chadliaWin", Get<AudioSource>("score").clip.name);
        Assert.False(Get<Image>("Panel").enabled);
        Do("wait 1");
        Assert.True(Get<Image>("Panel").enabled);
        Assert.False(Get<Image>("KO").enabled);
        // TimeUsed is 100 minus the seconds shown, so 62 left gives 38. With score 20 and health
        // 80, the saved Score is 380 + 200 + 800 = 1380.
        int used = 100 - int.Parse(Label("Time"));
        Assert.Equal(used.ToString(), Label("TimeUsed"));
        Assert.Equal((board.ScoreChadlia * 10).ToString(), Label("Power"));
        Assert.Equal((board.ChadliaaHealth * 10).ToString(), Label("Resistance"));
        Assert.Equal(used * 10 + board.ScoreChadlia * 10 + board.ChadliaaHealth * 10, PlayerPrefs.GetInt("Score"));
        // Still Combat 6.9 s after the knockout and AfterGame by 7.1 s.
        Do("wait 3.4");
        Assert.Equal("Combat", Engine.SceneName);
        Do("wait 0.2");
        Assert.Equal("AfterGame", Engine.SceneName);
    }

    [Fact]
    public void FallingIntoTheRestarterReloadsCombat()
    {
        Fight();
        GameObject first = chadlia.gameObject;
        // Walking left while jumping drops her into the restarter, which reloads Combat with a new
        // chadlia object; the cached old transform still records the fall below 0.
        Do("axis Horizontal -1", "axis Vertical 1");
        Assert.True(Until(() => Game.Find("chadlia") != first, 10));
        Assert.True(chadlia.position.y < 0);
    }

    [Fact]
    public void StatsScoreTheChosenSideFlooredAtZeroOnlyForChadlia()
    {
        Fight();
        // Forcing health to -300 and calling the damage handler ends the match as a Chadlia loss,
        // so Winner is 1 and her Score is floored at 0.
        board.ChadliaaHealth = -300;
        board.ChadliaDammage();
        int t = int.Parse(Label("Time"));
        Do("wait 3.9");
        Assert.False(Get<Image>("Panel").enabled);
        Do("wait 0.2");
        Assert.Equal(1, PlayerPrefs.GetInt("Winner"));
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
        Assert.Equal((100 - t).ToString(), Label("TimeUsed"));
        Assert.Equal((board.ChadliaaHealth * 10).ToString(), Label("Resistance"));

        // Played as Monjeya, TimeUsed shows the time left times ten, and the negative sum is kept:
        // t 98, score 0 and health -300 give 980 - 3000 = -2020.
        Fight("Monjeya");
        board.monjeyaHealth = -300;
        board.monjeyaDammage();
        t = int.Parse(Label("Time"));
        Do("wait 3.1");
        Assert.Equal(t * 10 + board.ScoreMonjeya * 10 + board.monjeyaHealth * 10, PlayerPrefs.GetInt("Score"));
        Assert.True(PlayerPrefs.GetInt("Score") < 0);
        Assert.Equal((t * 10).ToString(), Label("TimeUsed"));
        Assert.Equal((board.monjeyaHealth * 10).ToString(), Label("Resistance"));
    }
}
