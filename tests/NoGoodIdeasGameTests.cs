/*
 * Plays the word-picture game: a word is asked by sound, the player selects one of four frames and
 * confirms with okBtn. Frames takes the word from the last "Need to play sound:" log line and
 * returns the frames whose picture's current frame name ends in an underscore and that word, or
 * all the other frames. The tests cover the win, lives, deselecting and the replay of the
 * question.
 */
using System.Linq;
using EduUtils.GameUtil;
using Xunit;

public class NoGoodIdeasGameTests
{
    /// <summary>The frame whose picture is, or is not, the word asked last.</summary>
    private static string[] Frames(Play play, bool asked)
    {
        // Split(':')[1] is the text between the first and second colons, so the word is taken
        // exactly as logged.
        var word = play.Lines.Last(l => l.StartsWith("Need to play sound:")).Split(':')[1];
        return Enumerable.Range(0, 4).Select(i => "pictureFrames" + i)
            .Where(f => play.Session.Find(f + "/picture").GetComponent<ObjectSequence>().CurrentChild.name.EndsWith("_" + word) == asked).ToArray();
    }

    [Fact]
    public void FiveRightPicturesWinAndARightOneConfirmedAgainCountsOnce()
    {
        var play = new Play("NoGoodIdeasGame").Do("wait 1");
        var right = "click " + Frames(play, true)[0];
        // The same right picture confirmed again counts nothing, leaving a single good click line
        // before the next question.
        play.Do(right, "click okBtn", right, right, "click okBtn", "wait 2");
        Assert.Single(play.Lines, "good click!");
        for (var question = 1; question < 5 && play.End == null; question++) play.Do("click " + Frames(play, true)[0], "click okBtn", "wait 2");
        Assert.Equal("GOOD", play.End);
        Assert.Equal(5, play.Lines.Count(l => l == "good click!"));
    }

    [Fact]
    public void ThreeWrongPicturesLoseAndAConfirmedOneCostsNoMore()
    {
        var play = new Play("NoGoodIdeasGame").Do("wait 1");
        var wrong = Frames(play, false);
        // A wrong picture confirmed twice costs one life, so a third wrong picture is needed to
        // lose.
        play.Do("click " + wrong[0], "click okBtn", "click okBtn", "click " + wrong[1], "click okBtn");
        Assert.Equal(2, play.Lines.Count(l => l == "bad click"));
        play.Do("click " + wrong[2], "click okBtn");
        Assert.Equal("BAD", play.End);
    }

    [Fact]
    public void ASecondClickDeselectsAndTheReplayAsksAgain()
    {
        var play = new Play("NoGoodIdeasGame").Do("wait 1");
        var frame = Frames(play, false)[0];
        play.Do("click " + frame);
        Assert.Contains("_2dxFX_Outline", GameSession.Show(play.Session.Find(frame)));
        // A second click on the selected frame removes its outline, and okBtn with nothing
        // selected costs no life; replayBtn plays the question clip a second time.
        play.Do("click " + frame, "click okBtn");
        Assert.DoesNotContain("_2dxFX_Outline", GameSession.Show(play.Session.Find(frame)));
        Assert.DoesNotContain("bad click", play.Lines);
        play.Do("click replayBtn");
        Assert.Equal(2, play.Lines.Count(l => l.StartsWith("sound: hangok_to_ask")));
    }
}
