/*
 * Plays ten rotating levels by clicking grass tiles and touching circles to a house or to an
 * outside zone, checking wins, lost lives and grass colour. Green reads the colour effect from a
 * tile's state text.
 */
using System.Linq;
using Xunit;

public class WoodRotateTests
{
    private static bool Green(Play play, string grass) => GameSession.Show(play.Session.Find(grass)).Contains("_2dxFX_ColorRGB");

    [Fact]
    public void TheTenthHouseWins()
    {
        var play = new Play("WoodRotate").Do("wait 1");
        for (var level = 0; level < 10; level++)
        {
            Assert.True(play.Session.Find("levels" + level).activeSelf);
            // Each level is won by clicking its first grass tile, touching its circles to the
            // house and waiting 1.5 seconds, after which the next level is active.
            play.Do("click grass" + level + "_0", "touch circles" + level + " house" + level, "wait 1.5");
        }
        Assert.Equal("GOOD", play.End);
        Assert.Equal(10, play.Lines.Count(l => l == "endRound"));
    }

    [Fact]
    public void SlippingOutLosesTheLivesAndTheHouseWaitsForTheNextRound()
    {
        // A slip into zone0 costs a life, and a house touch right after it ends no round.
        var play = new Play("WoodRotate").Do("wait 1", "touch circles0 zone0", "touch circles0 house0", "wait 1.5");
        Assert.DoesNotContain("endRound", play.Lines);
        play.Do("touch circles0 zone0", "wait 1.5");
        Assert.Null(play.End);
        // The third slip ends the game BAD.
        play.Do("touch circles0 zone0");
        Assert.Equal("BAD", play.End);
    }

    [Fact]
    public void GrassTogglesByClicksAndANewRoundPutsItBack()
    {
        // After these clicks grass0_0 is not green and grass0_1 is.
        var play = new Play("WoodRotate").Do("wait 1", "click grass0_0", "click grass0_1", "click grass0_1");
        Assert.False(Green(play, "grass0_0"));
        Assert.True(Green(play, "grass0_1"));
        // After the reload, a click leaves grass0_1 green.
        play.Do("click reloadBtn", "click grass0_1");
        Assert.True(Green(play, "grass0_1"));
        play.Do("wait 1.5");
        // After 1.5 seconds grass0_0 is green again.
        Assert.True(Green(play, "grass0_0"));
        // Of the five clicks, three play clickFX.
        Assert.Equal(3, play.Lines.Count(l => l == "sound: clickFX"));
    }
}
