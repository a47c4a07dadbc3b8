/*
 * Checks the AfterGame scene against the Player, Winner and Score prefs it is loaded with. A win
 * for the signed-in player shows the winner picture and the score, and adds name, id and score to
 * the ranking. A loss shows the loser picture and adds nothing. Replay leads to Combat and Leave
 * leads to Menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AfterGameTests : Play
{
    void After(int player, int winner, int score)
    {
        PlayerPrefs.SetInt("Player", player);
        PlayerPrefs.SetInt("Winner", winner);
        PlayerPrefs.SetInt("Score", score);
        SceneManager.LoadScene("AfterGame");
        Do("wait 0.1");
    }

    [Fact]
    public void AWinShowsTheWinnerAndPostsTheScore()
    {
        Serve();
        ToMenu();
        SignIn("7", "Amel");
        After(0, 0, 1250);
        Assert.True(Shown("ChadleyaWon"));
        Assert.Equal("1250", Get<Text>("Score").text);
        Assert.Equal("Amel,7,1250;", Ranking());
    }

    [Fact]
    public void ALossShowsTheLoserAndPostsNothing()
    {
        Serve();
        ToMenu();
        SignIn("7", "Amel");
        After(1, 0, 800);
        Assert.True(Shown("MonjeyaLost"));
        // Stores the three prefs before AfterGame loads, so its scripts can read them when they
        // start, then lets 0.1 s of game time pass so the scene is loaded before the asserts.
        Assert.False(Shown("ChadleyaWon"));
        Assert.Equal("800", Get<Text>("Score").text);
        Assert.Equal("", Ranking());
    }

    [Fact]
    public void ReplayLoadsCombatAndLeaveTheMenuWithOneMusic()
    {
        ToCombat();
        After(0, 1, 0);
        Do("click AfterGame Replay", "wait 0.1");
        Assert.Equal("Combat", Engine.SceneName);
        After(0, 1, 0);
        Do("click AfterGame Leave", "wait 2.1");
        Assert.Equal("Menu", Engine.SceneName);
        // Assert.Single fails if leaving the scene left a second Music(Clone), so Menu must hold
        // exactly one, and it must be playing.
        Assert.True(Assert.Single(Engine.Objects, o => o.name == "Music(Clone)").GetComponent<AudioSource>().isPlaying);
    }
}
