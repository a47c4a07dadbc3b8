/*
 * Checks that the Skip button on the intro movie leads on to the Menu scene.
 */
using Xunit;

public class IntroTests : Play
{
    [Fact]
    public void SkipLeadsFromTheIntroToTheMenu()
    {
        Start();
        Assert.StartsWith("scene Intro\n", Game.Show());
        Do("click Skip skipMovie", "wait 0.1");
        Assert.StartsWith("scene Menu\n", Game.Show());
    }
}
