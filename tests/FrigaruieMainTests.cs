/*
 * Plays the timing game, in which each clone item sweeps a bar past a red zone; a pair of clicks
 * on an item scores when the second lands in the zone. Click is the clone name prefix, indexed 0
 * to 2. The tests hit or miss the zones with fixed waits from the start of play, and check the win
 * after 15 done lines, lives lost to clicks outside the zone, and the reload of a missed item.
 */
using System.Linq;
using Xunit;

public class FrigaruieMainTests
{
    private const string Click = "click frigaruie(Clone)#";

    [Fact]
    public void FifteenCatchesWin()
    {
        // 3.8 s in, the three bars are in their red zones: a first click there makes the second one score.
        var play = new Play("FrigaruieMain").Do("wait 3.8");
        for (var round = 0; round < 5 && play.End == null; round++)
        {
            // Each item gets both of its clicks at once; five rounds of three catches, each
            // followed by 5 s, give the 15 done lines that win.
            play.Do(Click + 0, Click + 0, Click + 1, Click + 1, Click + 2, Click + 2);
            Assert.Equal("red", play.Shown("frigaruie(Clone)#2"));
            play.Do("wait 5");
        }
        Assert.Equal("GOOD", play.End);
        Assert.Equal(15, play.Lines.Count(l => l == "done"));
    }

    [Fact]
    public void TwoClicksOutsideTheRedZoneCostALifeUntilNoneIsLeft()
    {
        // Clicks at 1.5 s are early: item 1's pair costs a life and turns face 1 sad, while item
        // 0, clicked once, shows early.
        var play = new Play("FrigaruieMain").Do("wait 1.5", Click + 0, Click + 1, Click + 1);
        Assert.Equal("early", play.Shown("frigaruie(Clone)#0"));
        Assert.Equal("sad", play.Shown("faces1"));
        play.Do(Click + 2, Click + 2);
        Assert.Equal(2, play.Lines.Count(l => l == "bad click"));
        // Item 0's second sweep, just past its red zone.
        play.Do("wait 4.5", Click + 0);
        Assert.Equal("BAD", play.End);
    }

    [Fact]
    public void ASecondClickInTheRedZoneCatchesAfterAnEarlyFirst()
    {
        // An early first click and then one at 4.9 s score; face 0 is happy at 5.3 s and back to
        // waiting at 6.7 s, with the item at y -3.36.
        var play = new Play("FrigaruieMain").Do("wait 1.5", Click + 0, "wait 3.4", Click + 0, "wait 0.4");
        Assert.Single(play.Lines, "done");
        Assert.Equal("happy", play.Shown("faces0"));
        play.Do("wait 1.4");
        Assert.Equal("waiting", play.Shown("faces0"));
        Assert.Equal(-3.36f, play.Session.Find("frigaruie(Clone)#0").transform.position.y, 2);
    }

    [Fact]
    public void AMissedBarReloadsTheItemWithoutALife()
    {
        // With no click by 11.4 s the item sits at y -8.4 under a poof effect at its x, rises to
        // -3.36 within 1.4 s, and its next pair scores without badFX.
        var play = new Play("FrigaruieMain").Do("wait 11.4");
        var item = play.Session.Find("frigaruie(Clone)#0").transform;
        Assert.Equal(item.position.x, play.Session.Find("poofEffect(Clone)").transform.position.x);
        Assert.Equal(-8.4f, item.position.y, 2);
        play.Do("wait 1.4");
        Assert.Equal(-3.36f, item.position.y, 2);
        play.Do("wait 3.4", Click + 0, Click + 0);
        Assert.Single(play.Lines, "done");
        Assert.DoesNotContain("sound: badFX", play.Lines);
    }
}
