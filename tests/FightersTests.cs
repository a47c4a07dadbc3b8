/*
 * Plays Combat in its fighting mode, ToCombat(true), through scripted input and game time, and
 * checks the fighters' states, positions, health, score and the end of the match. Each test drives
 * input with Do commands such as axis, key and wait. State reads an animator state by name, and X
 * reads a fighter's horizontal position, from which the gaps between them are computed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightersTests : Play
{
    static float X(string name)
    {
        return Game.Find(name).transform.position.x;
    }

    [Fact]
    public void ChadliaWalksInMonjeyaStepsBackAndChadliaGuards()
    {
        ToCombat(true);
        float c = X("chadlia"), m = X("monjeya");
        Do("axis Horizontal 1", "wait 0.1");
        Assert.Equal("walk", State("chadlia"));
        Assert.True(X("chadlia") > c);
        // Monjeya moves by the same amount Chadlia does, to three decimals, so the gap between
        // them holds while Chadlia walks in.
        Assert.Equal(X("chadlia") - c, X("monjeya") - m, 3);
        Do("axis Horizontal 0", "axis Vertical -1", "wait 0.02");
        Assert.Equal("gardeBas", State("chadlia"));
        Do("axis Vertical 1", "wait 0.02");
        Assert.Equal("gardeHaut", State("chadlia"));
    }

    [Fact]
    public void WalkingIntoMonjeyaStopsChadliaOneBodyWidthFromHer()
    {
        ToCombat(true);
        Do("axis Horizontal 1", "wait 3");
        // Three seconds of walking would carry Chadlia past Monjeya; the push-out instead leaves
        // their centres 1 unit apart, to two decimals.
        Assert.Equal(1f, X("monjeya") - X("chadlia"), 2);
    }

    [Fact]
    public void RangedAttackHitsForCeilOfFiveTimesDistanceOverTwo()
    {
        // A seed where monjeya idles rather than guards.
        System.Environment.SetEnvironmentVariable("RANDOM_SEED", "3");
        ToCombat(true);
        IFighter chadlia = Get<IFighter>("chadlia"), monjeya = Get<IFighter>("monjeya");
        // This starting gap of 3.44 is the distance the damage below is computed from.
        Assert.Equal(3.44f, X("monjeya") - X("chadlia"), 3);
        Do("key h", "wait 0.02");
        // The projectile's prefab name ends in the same digit as the attack state, atkad1 or
        // atkad2.
        string attack = State("chadlia"), shot = "chadliaShot" + attack.Last();
        Assert.Contains(attack, new[] { "atkad1", "atkad2" });
        Assert.Equal(shot, Get<AudioSource>("chadlia").lastOneShot.name);
        Do("wait 0.02");
        Assert.Equal("idle", State("monjeya"));
        Do("wait 0.32");
        // After 0.36 s the projectile is in flight at height 2.5, somewhere between 1.25 in front
        // of Chadlia and Monjeya.
        Transform flying = Game.Find(shot + "(Clone)").transform;
        Assert.Equal(2.5f, flying.position.y);
        Assert.InRange(flying.position.x, X("chadlia") + 1.25f, X("monjeya"));
        // 0.2 s later it has hit and been destroyed, and Monjeya is in her hit reaction.
        Do("wait 0.2");
        Assert.DoesNotContain(Engine.Objects, o => o.name == shot + "(Clone)");
        Assert.Equal("reaction", State("monjeya"));
        // ceil(5 x 3.44 / 2) = ceil(8.6) = 9
        Assert.Equal(91, monjeya.getHealth());
        // The health bar fills by health / 100, so 91 gives 0.91; the score label shows ten times
        // the score, so 9 shows 90.
        Assert.Equal(0.91f, Get<Image>("MonjeyaHealth").fillAmount);
        Assert.Equal(9, chadlia.getScore());
        Assert.Equal("90", Get<Text>("ChadliaScore").text);
    }

    [Fact]
    public void CloseAttackHidesMonjeyaAndCostsItThree()
    {
        ToCombat(true);
        IFighter monjeya = Get<IFighter>("monjeya");
        SpriteRenderer sprite = Get<SpriteRenderer>("monjeya");
        // Walking for 0.7 s brings Monjeya inside 1.5 units, where h gives the close attacks
        // atkrp1 and atkrp2 rather than the ranged ones.
        Do("axis Horizontal 1", "wait 0.7", "axis Horizontal 0");
        Assert.True(X("monjeya") - X("chadlia") < 1.5f);
        HashSet<string> attacks = new HashSet<string>();
        // Six attacks are made so that both close attack states turn up in the set checked below.
        // Each one hides Monjeya's sprite, and 0.6 s later it is shown again.
        for (int i = 0; i < 6; i++)
        {
            int health = monjeya.getHealth();
            Do("key h", "wait 0.02");
            attacks.Add(State("chadlia"));
            Assert.False(sprite.enabled);
            // Nothing lost when monjeya guards.
            Assert.Contains(health - monjeya.getHealth(), new[] { 0, 3 });
            Do("wait 0.6");
            Assert.True(sprite.enabled);
        }
        Assert.Equal(new[] { "atkrp1", "atkrp2" }, attacks.OrderBy(a => a));
        Assert.True(monjeya.getHealth() < 100);
    }

    [Fact]
    public void AIWalksInAttacksAndGuardsOrIdlesWhenChadliaAttacks()
    {
        ToCombat(true);
        // Right after the load the gap is 3.42 to 3.5 and the AI is already walking in.
        Assert.InRange(X("monjeya") - X("chadlia"), 3.42f, 3.5f);
        Assert.Equal("walk", State("monjeya"));
        Do("key h", "wait 0.02");
        Assert.Contains(State("monjeya"), new[] { "gardeBas", "gardeHaut", "idle" });
        List<float> attacks = new List<float>();
        // 1000 steps of 0.02 s cover 20 s of game time; attacks records each moment the AI enters
        // an atk state.
        for (int i = 0; i < 1000; i++)
        {
            bool before = State("monjeya").StartsWith("atk");
            Do("wait 0.02");
            if (!before && State("monjeya").StartsWith("atk"))
            {
                attacks.Add(Time.time);
            }
        }
        Assert.True(attacks.Count >= 3);
        // A wait of 2.5 to 5 s, then a 1.5 s window for the attack.
        Assert.All(attacks.Skip(1).Zip(attacks, (a, b) => a - b), gap => Assert.InRange(gap, 2.5f, 8f));
        Assert.True(Get<IFighter>("chadlia").getHealth() < 100);
    }

    [Fact]
    public void MatchEndsAtADeathWithTheScoreSavedThenAfterGameLoads()
    {
        ToCombat(true);
        IFighter chadlia = Get<IFighter>("chadlia"), monjeya = Get<IFighter>("monjeya");
        // h is pressed on every 50th step, which is once a second of game time, until Monjeya dies
        // or 3000 steps (60 s) have passed.
        for (int i = 0; i < 3000 && monjeya.getHealth() > 0; i++)
        {
            Do(i % 50 == 0 ? "key h" : "", "wait 0.02");
        }
        string clock = Get<Text>("Clock").text;
        int left = int.Parse(clock), score = chadlia.getScore(), health = chadlia.getHealth();
        Assert.True(monjeya.getHealth() <= 0 && health > 0 && left > 0);
        // Each stat label shows ten times its value. The saved Score is the sum times ten: 40 s
        // left, score 9 and health 70 give 1190.
        Assert.Equal(new[] { left * 10, score * 10, health * 10 }, new[] { "TimeStat", "ScoreStat", "HealthStat" }.Select(s => int.Parse(Get<Text>(s).text)));
        Assert.Equal((left + score + health) * 10, PlayerPrefs.GetInt("Score"));
        // Info is hidden at the death and shown one second later, when win and loose are playing
        // and Monjeya's animator is frozen at speed 0.
        Assert.False(Get<Image>("Info").enabled);
        Do("wait 1");
        Assert.Equal(new[] { "win", "loose" }, new[] { State("chadlia"), State("monjeya") });
        Assert.Equal(0f, Get<Animator>("monjeya").speed);
        Assert.True(Get<Image>("Info").enabled);
        Assert.Contains("Winner=0\n", Game.Show());
        // The clock has stopped at the death.
        Assert.Equal(clock, Get<Text>("Clock").text);
        // The scene is still Combat 5.9 s after the death check and AfterGame by 6.0 s.
        Do("wait 4.9");
        Assert.StartsWith("scene Combat\n", Game.Show());
        Do("wait 0.1");
        Assert.StartsWith("scene AfterGame\n", Game.Show());
    }

    [Fact]
    public void GuardBlocksTheAIsBlowsAndTheTieAtTimeGoesToSlot1()
    {
        ToCombat(true);
        // A low guard held for 101 s outlasts the clock, and no AI blow gets through, so both
        // fighters keep 100 health.
        Do("axis Vertical -1", "wait 101");
        Assert.Equal("0", Get<Text>("Clock").text);
        Assert.True(X("monjeya") - X("chadlia") >= 1.5f);
        Assert.Equal(new[] { 100, 100 }, new[] { Get<IFighter>("chadlia").getHealth(), Get<IFighter>("monjeya").getHealth() });
        // With equal health at time-out, slot 1, Monjeya, wins and Winner=1 is saved.
        Assert.Equal(new[] { "loose", "win" }, new[] { State("chadlia"), State("monjeya") });
        Assert.Contains("Winner=1\n", Game.Show());
    }
}
