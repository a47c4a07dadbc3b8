/*
 * Drives the Menu scene by clicking its buttons and checks what each one changes: the fight and
 * side choice that save Player and load Combat through the loading screen, the instructions pager,
 * the rules link, the music mute toggle, full screen, quit, and the cursor on hover. Each test
 * starts from ToMenu and reads the results from prefs, UI components, the Screen and Cursor stubs
 * and the log.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void FightThenChadleyaSavesThePlayerAndLoadsCombat()
    {
        ToMenu();
        Do("click Menu FightyBtn", "wait 0.5");
        Assert.False(Shown("FightButton"));
        Assert.True(Shown("ChadleyaButton"));
        Do("click Menu Chadleya", "wait 0.5");
        // Choosing Chadleya saves Player 0 and starts the loading screen.
        Assert.Equal(0, PlayerPrefs.GetInt("Player"));
        Assert.True(Shown("LoadingPicture"));
        Assert.True(Get<LoadingScript>("Menu").enabled);
        // One step later the loading script has drawn its progress texture exactly once, and
        // Combat is the current scene.
        Do("wait 0.02");
        Assert.Equal("progress", Assert.Single(GUI.drawn).name);
        Assert.Equal("Combat", Engine.SceneName);
    }

    [Fact]
    public void InstructionsOpenAtTheFirstPageAndCloseBackToHome()
    {
        ToMenu();
        Do("click Menu instruction", "wait 0.5");
        Assert.False(Shown("FightButton"));
        Assert.Equal("instruction0", Get<Image>("Instructions").sprite.name);
        // On the first page the left arrow is dimmed to alpha 0.5.
        Assert.Equal(0.5f, Get<Image>("InstructionLeft").canvasRenderer.GetAlpha());
        Do("click Ranking exitBtn Menu", "wait 0.5");
        Assert.False(Shown("Instructions"));
        Assert.True(Shown("FightButton"));
    }

    [Fact]
    public void InstructionPagerStaysWithinPagesZeroToThree()
    {
        ToMenu();
        // PrevBtn on page 0 keeps the page at 0. Four NextBtn clicks from 0 go 1, 2, 3 and then
        // stay at 3, so the last one has no effect.
        Do("click Menu instruction", "wait 0.5", "click Instructions PrevBtn");
        Assert.Equal(0, Get<instructionPage>("Instructions").CurrentPage);
        Do("click Instructions NextBtn", "click Instructions NextBtn", "click Instructions NextBtn", "click Instructions NextBtn");
        Assert.Equal("instruction3", Get<Image>("Instructions").sprite.name);
        // On the last page the right arrow is dimmed; going back to page 2 restores it to 1.
        Assert.Equal(0.5f, Get<Image>("InstructionRight").canvasRenderer.GetAlpha());
        Do("click Instructions PrevBtn");
        Assert.Equal("instruction2", Get<Image>("Instructions").sprite.name);
        Assert.Equal(1f, Get<Image>("InstructionRight").canvasRenderer.GetAlpha());
    }

    [Fact]
    public void RulesOpenThePdf()
    {
        ToMenu();
        Do("click Menu Reglement");
        // Application.OpenURL only logs "OpenURL" and the address, so the test looks for that line
        // in log.
        Assert.Contains("OpenURL http://www.game-rules.example/reglement.pdf", log.ToString());
    }

    [Fact]
    public void MusicStartsOnceAndTheSoundButtonMutesIt()
    {
        ToMenu();
        // Music must be playing within 2 s. soundHandler switches the volume between 0 and 1 and
        // dims the Sound image to alpha 0.5 while muted.
        Do("wait 2");
        AudioSource music = Get<AudioSource>("Music(Clone)");
        Assert.True(music.isPlaying);
        Do("click Sound soundHandler");
        Assert.Equal(0f, music.volume);
        Assert.Equal(0.5f, Get<Image>("Sound").color.a);
        Do("click Sound soundHandler");
        Assert.Equal(1f, music.volume);
        Assert.Equal(1f, Get<Image>("Sound").color.a);
    }

    [Fact]
    public void FullscreenTogglesAndExitEndsTheGame()
    {
        ToMenu();
        // The first click goes full screen at the 1920-wide current resolution; the second goes
        // back to the 1024 windowed width that Screen.Reset sets.
        Do("click Menu ChangeFullScreen");
        Assert.True(Screen.fullScreen);
        Assert.Equal(1920, Screen.width);
        Do("click Menu ChangeFullScreen");
        Assert.False(Screen.fullScreen);
        Assert.Equal(1024, Screen.width);
        // exit calls Application.Quit, which here sets Engine.Quit.
        Do("click Menu exit");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void HoverOnTheFightButtonSwapsTheCursor()
    {
        ToMenu();
        // hover sets the cursor texture and unhover clears it.
        Do("hover FightButton");
        Assert.Equal("cursor", Cursor.texture.name);
        Do("unhover FightButton");
        Assert.Null(Cursor.texture);
    }
}
