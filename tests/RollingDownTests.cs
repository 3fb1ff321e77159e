/*
 * Drives the RollingDown game through Play with timed waits, key presses, button clicks and
 * touches, then checks how it ends, the lines it prints and the heights of the cart and its
 * riders. Each test starts a fresh session at difficulty 0 and seed 1, so the waits below line up
 * with the same obstacles on every run.
 */
using Xunit;

public class RollingDownTests
{
    /// <summary>
    /// Reads the world-space height, which the jump and duck tests compare to two decimal places.
    /// </summary>
    private static float Y(Play play, string name) => play.Session.Find(name).transform.position.y;

    /// <summary>The obstacle the player sees on the ground now.</summary>
    private static string Obstacle(Play play) => play.Session.Find("hole").activeSelf ? "hole" : "rock";

    [Fact]
    public void TheTwentyFirstPassedObstacleWins()
    {
        // Runs 75 seconds of play (2 + 3 + 70) with one jump by key and one duck by button, and
        // the game is still running.
        var play = new Play("RollingDown").Do("wait 2", "key UpArrow", "wait 3", "click downBtn", "wait 70");
        Assert.Null(play.End);
        // One more second, to 76, brings the GOOD end, so the win falls in that window.
        play.Do("wait 1");
        Assert.Equal("GOOD", play.End);
    }

    [Fact]
    public void EachObstacleTakesOneLifeUntilTheyRunOut()
    {
        var play = new Play("RollingDown").Do("wait 7", "touch wheels0 hole", "touch wheels1 hole");
        // Only the first of the two wheel touches counts, while the second prints the no-contact
        // line.
        Assert.Single(play.Lines, "bad click");
        Assert.Contains("no contact: a collider is missing or off", play.Lines);
        // The bird touch is the second life lost, and Obstacle picks whichever of hole or rock is
        // active, so the third touch meets what is really on the ground.
        play.Do("wait 1", "touch peopleInCart bird_black");
        Assert.Null(play.End);
        play.Do("wait 7", "touch wheels2 " + Obstacle(play));
        Assert.Equal("BAD", play.End);
    }

    [Fact]
    public void AHitTakesOnePassedObstacleOffTheCount()
    {
        var play = new Play("RollingDown").Do("wait 7", "touch wheels0 hole", "wait 7");
        // With two hits, the game is still running at 80 seconds, four past the hitless win at 76.
        play.Do("touch wheels0 " + Obstacle(play), "wait 66");
        Assert.Null(play.End);
        // At 83.5 seconds it ends GOOD.
        play.Do("wait 3.5");
        Assert.Equal("GOOD", play.End);
    }

    [Fact]
    public void AJumpOrADuckWaitsForTheOtherToFinish()
    {
        var play = new Play("RollingDown").Do("wait 1", "click upBtn", "wait 0.3");
        // The cart is 0.3 seconds into the jump here.
        Assert.Equal(-0.28f, Y(play, "cart"), 2);
        // A duck by key or button during the jump is ignored, so slideFX never plays.
        play.Do("key DownArrow", "click downBtn");
        Assert.DoesNotContain("sound: slideFX", play.Lines);
        play.Do("wait 1.5");
        Assert.Equal(-1.58f, Y(play, "cart"), 2);
        // During the duck, an UpArrow pressed 0.2 seconds in is ignored: the riders stay at -1 and
        // jumpFX has played only once.
        play.Do("key DownArrow", "wait 0.2", "key UpArrow");
        Assert.Equal(-1f, Y(play, "peopleInCart"), 2);
        Assert.Single(play.Lines, "sound: jumpFX");
        play.Do("wait 1.6");
        Assert.Equal(0f, Y(play, "peopleInCart"), 2);
    }
}
