/*
 * Plays the riddle game, in which one of four pictures answers the clip that just played. Picture
 * reads the last riddle clip from the log and finds a picture whose current frame has, or lacks,
 * that clip's name. The tests check that five right answers win and that distinct wrong ones lose.
 */
using System.Linq;
using EduUtils.GameUtil;
using Xunit;

public class GhicitoareTests
{
    /// <summary>The picture whose frame is the riddle clip that played last.</summary>
    private static string Picture(Play play, bool right)
    {
        // The clip name is the text after "sound: " on the last such line, and it equals the name
        // of the answer picture's current frame.
        var clip = play.Lines.Last(l => l.StartsWith("sound: hangok")).Substring("sound: ".Length);
        return Enumerable.Range(0, 4).Select(i => "pictures" + i)
            .First(p => (play.Session.Find(p).GetComponent<ObjectSequence>().CurrentChild.name == clip) == right);
    }

    [Fact]
    public void FiveRightPicturesWin()
    {
        var play = new Play("Ghicitoare").Do("wait 3");
        for (var round = 0; round < 5 && play.End == null; round++) play.Do("click " + Picture(play, true), "wait 4");
        Assert.Equal("GOOD", play.End);
        Assert.Equal(5, play.Lines.Count(l => l == "ok"));
    }

    [Fact]
    public void WrongPicturesLoseTheLivesAndARepeatedPickCostsNone()
    {
        var play = new Play("Ghicitoare").Do("wait 3");
        var wrong = Picture(play, false);
        // The same wrong picture picked twice costs one life; two more distinct wrong picks are
        // needed, the second of them ending the game.
        play.Do("click " + wrong, "wait 2", "click " + wrong, "wait 2");
        Assert.Single(play.Lines, "bad click");
        // Leaving out the wrong picture already picked and the right one keeps the two remaining
        // wrong pictures.
        var others = Enumerable.Range(0, 4).Select(i => "pictures" + i).Where(p => p != wrong && p != Picture(play, true)).ToList();
        play.Do("click " + others[0], "wait 2");
        Assert.Null(play.End);
        play.Do("click " + others[1], "wait 2");
        Assert.Equal("BAD", play.End);
    }
}
