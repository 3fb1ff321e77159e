/*
 * Plays the smoke game with a puff (Space, then the hand's bottom-of-move event) and touches of
 * smokeCollider to the birds, checking the end result, the marks on the killedBirds icons and how
 * far and how long the smoke reaches. Smoke scares the first n birds after one puff.
 */
using System.Linq;
using Xunit;

public class TrainSmokerTests
{
    /// <summary>A puff: Space, then the hand's animation event at the bottom of its move.</summary>
    private static readonly string[] Puff = { "key Space", "send hand TweenEvent hand_stefan_down" };

    private static Play Smoke(int birds)
    {
        // The second Do runs the two puff commands in order, Space and then the hand event.
        var play = new Play("TrainSmoker").Do("wait 1").Do(Puff);
        for (var i = 0; i < birds; i++) play.Do("touch smokeCollider bird" + i);
        return play;
    }

    [Fact]
    public void TenBirdsScaredWinAtTheEndOfTheLevel()
    {
        // With ten birds, the game is still running at 101 seconds and ends GOOD by 106.
        var play = Smoke(10).Do("wait 100");
        Assert.Null(play.End);
        play.Do("wait 5");
        Assert.Equal("GOOD", play.End);
        Assert.DoesNotContain("effects", GameSession.Show(play.Session.Find("killedBirds9")));
    }

    [Fact]
    public void NineBirdsLose()
    {
        var play = Smoke(9).Do("wait 105");
        Assert.Equal("BAD", play.End);
        // With nine birds, the tenth icon takes the negative effect.
        Assert.Contains("effects _2dxFX_Negative", GameSession.Show(play.Session.Find("killedBirds9")));
    }

    [Fact]
    public void TheSmokeReachesAsFarAsTheBarAndScaresEachBirdOnceTillItIsGone()
    {
        // The Space here comes before the hand's event, so the first bird touch scares nothing.
        var play = new Play("TrainSmoker").Do("wait 1.3", "key Space", "touch smokeCollider bird0");
        Assert.Contains("plays down_hand", GameSession.Show(play.Session.Find("hand")));
        var bar = play.Session.Find("intensityBar").transform.localScale.y;
        // Touching bird1 twice scares it once.
        play.Do(Puff[1], "key Space", "touch smokeCollider bird1", "touch smokeCollider bird1");
        // The smoke's x scale follows the bar: for a bar of 1, it is 0.7 × (4.7 + 0.3) = 3.5.
        Assert.Equal(0.7f * (bar * 4.7f + 0.3f), play.Session.Find("smokeCollider").transform.localScale.x, 3);
        // Bird2, touched 2.5 seconds after the puff, is scared, and bird3, touched 3.5 seconds
        // after, is not.
        play.Do("wait 2.5", "touch smokeCollider bird2", "wait 1", "touch smokeCollider bird3", "wait 3");
        Assert.Single(play.Lines, "Start smoking!");
        Assert.Contains("plays up_hand", GameSession.Show(play.Session.Find("hand")));
        // Only bird1 and bird2 play birdFX, though Space was pressed twice and "Start smoking!"
        // printed once.
        Assert.Equal(2, play.Lines.Count(l => l == "sound: birdFX"));
        Assert.Contains(", 15.00, 0.00), plays bird_fly", GameSession.Show(play.Session.Find("bird2")));
        Assert.Contains(", 0.00, 0.00)", GameSession.Show(play.Session.Find("bird3")));
    }
}
