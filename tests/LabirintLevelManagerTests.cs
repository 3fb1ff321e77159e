/*
 * Plays the maze game by touching the character with named objects; Level finds the one active
 * level among level0 to level9, where level 9 has the castle as its goal. The tests check the
 * order of levels up to the win and that a goal ends a level only once its effect has run.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class LabirintLevelManagerTests
{
    private static int Level(Play play) =>
        Enumerable.Range(0, 10).Single(i => play.Session.Find("level" + i).activeInHierarchy);

    [Fact]
    public void TheCastleLevelThenThreeOthersThenTheCastleAgainWin()
    {
        var play = new Play("LabirintLevelManager").Do("wait 1");
        var levels = new List<int>();
        while (play.End == null)
        {
            levels.Add(Level(play));
            // On level 9 the goal is castle, on the others turn; 2.5 s covers the change of level,
            // and a win takes five levels: 9, three distinct others, then 9 again.
            play.Do("touch character " + (levels.Last() == 9 ? "castle" : "turn"), "wait 2.5");
        }
        Assert.Equal("GOOD", play.End);
        Assert.Equal(5, levels.Count);
        Assert.Equal(new[] { 9, 9 }, new[] { levels[0], levels[4] });
        Assert.Equal(3, levels.Skip(1).Take(3).Where(l => l < 9).Distinct().Count());
    }

    [Fact]
    public void OnlyTheGoalEndsALevelAndOnlyOnceItsEffectIsDone()
    {
        // A wall ends nothing; the castle shows goodEffect and keeps level 9 for at least 1 s, and
        // only 1.5 s later is the level done and changed.
        var play = new Play("LabirintLevelManager").Do("wait 1", "touch character wall", "wait 2.5");
        Assert.DoesNotContain("sound: goodFX", play.Lines);
        play.Do("touch character castle", "wait 1");
        Assert.Equal(9, Level(play));
        Assert.StartsWith("goodEffect(Clone): active", GameSession.Show(play.Session.Find("goodEffect(Clone)")));
        play.Do("wait 1.5");
        Assert.Contains("level is done!", play.Lines);
        Assert.NotEqual(9, Level(play));
    }
}
