/*
 * Tests sign-in, score posting, the paged ranking screen, behaviour with the server down and the
 * menu banner against a local HTTP server. Each test first calls Serve, so the game's score
 * addresses point at that server, and then goes to the menu. PostPlayers seeds players through the
 * same add-info and add-score addresses FBHolder holds. Each player's score is its id times 100,
 * so higher ids rank higher.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServerTests : Play
{
    void PostPlayers(int count)
    {
        FBHolder fb = Get<FBHolder>("Facebook");
        for (int i = 1; i <= count; i++)
        {
            WWWForm info = new WWWForm(), score = new WWWForm();
            info.AddField("id", i.ToString());
            info.AddField("name", "P" + i);
            new WWW(fb.addInfoURL, info.data, info.headers);
            score.AddField("id", i.ToString());
            score.AddField("score", i * 100);
            // The int and the string concatenate before hashing. For player 3, the MD5 of "300"
            // followed by secretKey is sent in lowercase.
            score.AddField("hash", fb.Md5Sum(i * 100 + fb.secretKey).ToLower());
            new WWW(fb.addScoreURL, score.data, score.headers);
        }
    }

    [Fact]
    public void ConnectSignsInPostsTheNameAndShowsTheChoice()
    {
        Serve();
        ToMenu();
        SignIn("7", "Amel");
        Assert.False(Shown("ConnectButton"));
        // Sign-in writes the id and then the name to the log, each on its own line.
        Assert.Contains("7\nAmel\n", log.ToString());
        Assert.True(Shown("ChadleyaButton"));
        FBHolder.instance.StartCoroutine(FBHolder.instance.PostScore(1250));
        // The ranking text holds one "name,id,score;" entry per player.
        Assert.Equal("Amel,7,1250;", Ranking());
    }

    [Fact]
    public void ConnectWithNoAccountFailsAndStaysHome()
    {
        Serve();
        ToMenu();
        // Null values remove the variables, so sign-in has no account to use.
        SignIn(null, null);
        Assert.Contains("erreur connexion", log.ToString());
        Assert.True(Shown("ConnectButton"));
        Assert.True(Shown("FightButton"));
    }

    [Fact]
    public void RankingShowsSixRowsBestFirstAndPages()
    {
        Serve();
        ToMenu();
        PostPlayers(8);
        Do("click Menu Ranking", "wait 1");
        Assert.False(Shown("FightButton"));
        // The 8 players score 100 to 800 and rank best first. Row 1 is P8 and row 6 is P3 with
        // 300.
        Assert.Equal("1.P8", Get<Text>("Name1").text);
        Assert.Equal("300 Pts", Get<Text>("Score6").text);
        Assert.EndsWith("/unity_test/8/picture?type=large", Get<Image>("Picture1").sprite.name);
        // Half alpha on the left arrow marks that there is no earlier page.
        Assert.Equal(0.5f, Get<Image>("RankingLeft").canvasRenderer.GetAlpha());
        Do("click Ranking nextBtn");
        // Page 2 holds only ranks 7 and 8, which are P2 and P1, so the third row is disabled.
        Assert.Equal("8.P1", Get<Text>("Name2").text);
        Assert.False(Get<Text>("Name3").enabled);
        Assert.Equal(0.5f, Get<Image>("RankingRight").canvasRenderer.GetAlpha());
        Do("click Ranking prevBtn");
        Assert.Equal("1.P8", Get<Text>("Name1").text);
        Do("click Ranking exitBtn Menu", "wait 0.5");
        Assert.False(Shown("RankingPage"));
        Assert.True(Shown("FightButton"));
    }

    [Fact]
    public void RankingPagesStopAtBothEnds()
    {
        Serve();
        ToMenu();
        PostPlayers(8);
        // Pressing prev on the first page leaves it unchanged.
        Do("click Menu Ranking", "wait 1", "click Ranking prevBtn");
        Assert.Equal("1.P8", Get<Text>("Name1").text);
        // The first next reaches page 2 and the second stays there, so row 1 still shows rank 7.
        Do("click Ranking nextBtn", "click Ranking nextBtn");
        Assert.Equal("7.P2", Get<Text>("Name1").text);
    }

    [Fact]
    public void RankingWithTheServerStoppedLogsTheErrorAndGoesOn()
    {
        Serve();
        // Stopping the server right away makes the ranking request get refused.
        server.Stop();
        ToMenu();
        Do("click Menu Ranking", "wait 1");
        Assert.Contains("There was an error: Connection refused", log.ToString());
        Assert.True(Shown("RankingPage"));
    }

    [Fact]
    public void BannerShowsAPictureAndOpensItsVideo()
    {
        Serve();
        ToMenu();
        Do("wait 0.1", "click Banner video");
        int i = Get<banner>("Banner").i;
        Assert.Equal(url + "banner" + i + ".jpg", Get<Image>("Banner").sprite.name);
        Assert.Contains("OpenURL " + url + "video" + i + ".mp4", log.ToString());
        // Loading Menu again checks that the banner stays hidden after the first load. The Play
        // constructor zeroes banner.levelsLoaded, so this count starts fresh in each test.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        Do("wait 0.1");
        Assert.False(Shown("Banner"));
    }
}
