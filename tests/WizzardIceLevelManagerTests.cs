/*
 * Plays the ice level by drawing strokes (press, point, release) and touching the wizzard to the
 * arrow, a rock or the personajele target, checking level wins, lives lost and the rebuilt level.
 * Draw presses on the wizzard and points three times, making a four-point stroke.
 */
using Xunit;

public class WizzardIceLevelManagerTests
{
    /// <summary>A stroke from the character to the target, back and there again: four points.</summary>
    private static Play Draw(Play play, string target) =>
        play.Do("press wizzard", "point " + target, "point wizzard", "point " + target, "release");

    private static float X(Play play, string name) => play.Session.Find(name).transform.position.x;

    [Fact]
    public void ReachingTheTargetWinsEachLevelAfterASecondAndAHalf()
    {
        var play = Draw(new Play("WizzardIceLevelManager").Do("wait 1"), "arrow");
        // The level win comes 1.5 seconds after the touch: it is absent at 1.4 and present at 1.6.
        play.Do("wait 1", "touch wizzard arrow", "wait 1.4");
        Assert.DoesNotContain("End level good!", play.Lines);
        play.Do("wait 0.2");
        Assert.Contains("End level good!", play.Lines);
        // The finished level's arrow is turned off.
        Assert.False(play.Session.Find("level1(Clone)/arrow").activeSelf);
        // A second level, won on personajele, ends the game GOOD.
        Draw(play, "personajele").Do("wait 1", "touch wizzard personajele", "wait 2");
        Assert.Equal("GOOD", play.End);
    }

    [Fact]
    public void APathRunOutOrARockTouchedCostsALifeAndRebuildsTheLevelTillTheLivesRunOut()
    {
        // Four seconds with no touch means the path has run out, which costs a life.
        var play = Draw(new Play("WizzardIceLevelManager").Do("wait 1"), "arrow").Do("wait 4");
        Assert.Single(play.Lines, "bad click");
        // A rock touch costs the next life.
        Draw(play, "arrow").Do("wait 0.5", "touch wizzard rock");
        Assert.Equal(2, play.Lines.FindAll(l => l == "Line is done!").Count);
        // The effect plays and the wizzard stays off its start at x -4 until the level is rebuilt,
        // 3 seconds later.
        Assert.True(play.Session.Find("effect").activeInHierarchy);
        Assert.NotEqual(-4f, X(play, "wizzard"));
        play.Do("wait 3");
        Assert.Equal(-4f, X(play, "wizzard"));
        Assert.Null(play.End);
        // A stroke that ends where the character stands gives it no time: the path runs out at once.
        play.Do("press arrow", "point wizzard", "point arrow", "point wizzard", "release");
        Assert.Equal("BAD", play.End);
    }

    [Fact]
    public void OnlyTheFirstStrokeOfFourPointsFromTheCharacterOrTheTargetIsFollowed()
    {
        // A stroke pressed on the rock is not followed.
        var play = new Play("WizzardIceLevelManager").Do("wait 1",
            "press rock", "point wizzard", "point arrow", "point wizzard", "release");
        // A three-point stroke is not followed either.
        play.Do("press wizzard", "point arrow", "point wizzard", "release");
        Assert.DoesNotContain("Line is done!", play.Lines);
        play.Do("press arrow", "point wizzard", "point arrow", "point wizzard", "point arrow", "release");
        Draw(play, "rock");
        // Of the five-point stroke from the arrow and the stroke drawn next, only one line is
        // done.
        Assert.Single(play.Lines, "Line is done!");
        // The restart button puts the wizzard back at -4, and a new stroke is followed again
        // without losing a life.
        play.Do("click restartButton", "wait 0.1");
        Assert.Equal(-4f, X(play, "wizzard"));
        Draw(play, "arrow");
        Assert.Equal(2, play.Lines.FindAll(l => l == "Line is done!").Count);
        Assert.DoesNotContain("bad click", play.Lines);
    }

    [Fact]
    public void TheLastLifeLostOnARockRebuildsNoLevel()
    {
        var play = new Play("WizzardIceLevelManager").Do("wait 1");
        for (var life = 0; life < 3; life++) Draw(play, "arrow").Do("wait 0.5", "touch wizzard rock", "wait 3");
        Assert.Equal("BAD", play.End);
        // This counts the "Bad end!" lines once the game is lost.
        var ends = play.Lines.FindAll(l => l == "Bad end!").Count;
        // The scene runs on after die, as in the player, while the last rock's effect plays out.
        UnityEngine.Engine.Run(3f);
        // Three more seconds of scene time add no further "Bad end!" line.
        Assert.Equal(ends, play.Lines.FindAll(l => l == "Bad end!").Count);
    }
}
