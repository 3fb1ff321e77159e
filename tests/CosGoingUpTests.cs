/*
 * Plays the CosGoingUp game through Play commands (waits, key presses, holds and touches between
 * named objects) and checks the basket's height, the bar's scale, the birds and fish, the logged
 * lines and the end result.
 */
using Xunit;

public class CosGoingUpTests
{
    private static float Y(Play play) => play.Session.Find("cos").transform.position.y;

    [Fact]
    public void HoldingTheBasketUpPastTheTopWins()
    {
        var play = new Play("CosGoingUp").Do("wait 1", "key Space 40", "wait 5");
        Assert.Equal(52.53f, Y(play), 1);
        Assert.Equal(0.48f, play.Session.Find("bar").transform.localScale.x, 2);
        play.Do("hold 44");
        Assert.Contains("END GAME GOOD", play.Lines);
        Assert.False(play.Session.Find("bird0").activeSelf);
        // The win line is already logged at this point, but End stays null until 1.5 more seconds
        // have passed.
        Assert.Null(play.End);
        play.Do("wait 1.5");
        Assert.Equal("GOOD", play.End);
    }

    [Fact]
    public void EachBirdTakesAFishAndALifeUntilTheyRunOut()
    {
        var play = new Play("CosGoingUp").Do("wait 1", "touch bird0 cosColl", "touch bird1 cosColl");
        Assert.False(play.Session.Find("fish0").activeSelf);
        Assert.True(play.Session.Find("fish1").activeSelf);
        Assert.Contains("no contact: a collider is missing or off", play.Lines);
        play.Do("wait 1.5", "touch bird1 cosColl", "wait 1.5");
        Assert.False(play.Session.Find("fish1").activeSelf);
        Assert.Null(play.End);
        play.Do("touch bird0 cosColl");
        Assert.Equal("BAD", play.End);
    }
}
