/*
 * Plays the line-drawing puzzle with press, point and release commands on cells named by row then
 * column, and reads the outcome from the logged lines. Count tallies the log lines that equal a
 * given text. The tests show both levels won, the three ways a step is refused, and that a line
 * released short of its goal, or cleared by restart, frees its cells.
 */
using System.Linq;
using Xunit;

public class FlowLevelManagerTests
{
    private static int Count(Play play, string line) => play.Lines.Count(l => l == line);

    [Fact]
    public void ConnectingEveryCircleWinsEachLevel()
    {
        // Level one is solved by the lines cell00 to cell20 and cell02 to cell22; the 2 s wait
        // lets the level end before level two is drawn.
        var play = new Play("FlowLevelManager").Do("wait 1", "press cell00", "point cell10", "point cell20", "release",
            "press cell02", "point cell12", "point cell22", "release", "wait 2");
        Assert.Contains("End level good!", play.Lines);
        play.Do("press cell00", "point cell01", "point cell02", "point cell12", "release",
            "press cell10", "point cell20", "point cell21", "point cell22", "release", "wait 2");
        Assert.Equal("GOOD", play.End);
    }

    [Fact]
    public void AStepThatIsNoNeighbourOrOntoAnotherColourOrALineRemovesTheLine()
    {
        // Diagonal, and across the end of a row: cells that follow each other but are not neighbours.
        var play = new Play("FlowLevelManager").Do("wait 1", "press cell00", "point cell11", "release",
            "press cell02", "point cell10", "release");
        Assert.Equal(2, Count(play, "Invalid, not neighbor!"));
        // cell00 to cell02 ends on a circle that is of another colour or is the source itself, and
        // the step is refused once.
        play.Do("press cell00", "point cell01", "point cell02", "release");
        Assert.Single(play.Lines, "Target circle different color or same as source!");
        // The second line steps onto cell10, which the first line already holds, so it is refused
        // and removed.
        play.Do("press cell00", "point cell10", "point cell20", "release",
            "press cell02", "point cell01", "point cell11", "point cell10", "release");
        Assert.Single(play.Lines, "Invalid, already has line!");
        // The removed lines left their cells free.
        play.Do("press cell02", "point cell01", "point cell11", "point cell12", "point cell22", "release", "wait 2");
        Assert.Equal(2, Count(play, "sound: doneLineFX"));
        Assert.Contains("End level good!", play.Lines);
    }

    [Fact]
    public void AReleaseMidLineRemovesItAndTheRestartClearsTheLevel()
    {
        var play = new Play("FlowLevelManager").Do("wait 1", "press cell00", "point cell10", "release",
            "press cell00", "point cell10", "point cell20", "release");
        Assert.Single(play.Lines, "sound: doneLineFX");
        // DOWN counts presses that start a line; the line released mid-way is removed and drawn
        // again, ending in one doneLineFX, and a press on cell20, already held by that line, adds
        // no DOWN.
        Assert.Equal(2, Count(play, "DOWN"));
        play.Do("press cell20", "release");
        Assert.Equal(2, Count(play, "DOWN"));
        // After restartButton the same press on cell20 counts again and the line drawn back to
        // cell00 completes, so the restart cleared the cells.
        play.Do("click restartButton", "wait 0.1", "press cell20", "point cell10", "point cell00", "release");
        Assert.Equal(3, Count(play, "DOWN"));
        Assert.Equal(2, Count(play, "sound: doneLineFX"));
    }
}
