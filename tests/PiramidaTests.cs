/*
 * Plays the pyramid game: a letter sound plays, the player taps the button whose picture fits that
 * letter, then presses check. First and Last give each letter's inclusive range of picture frame
 * indices, and Button takes the letter number from the last letter sound line. The tests cover
 * building twelve bricks and the rules for when a check counts.
 */
using System.Linq;
using EduUtils.GameUtil;
using Xunit;

public class PiramidaTests
{
    /// <summary>The pictures of each letter run from First to Last, letter 1 first.</summary>
    private static readonly int[] First = { 0, 7, 36, 67, 21, 14, 28, 51, 59, 44 }, Last = { 6, 13, 43, 73, 27, 20, 35, 58, 66, 50 };

    private static uint Picture(Play play, string name) => play.Session.Find(name).GetComponent<ObjectSequence>().CurrentChildIndex;

    /// <summary>The button whose picture fits, or does not fit, the letter heard last.</summary>
    private static int Button(Play play, bool fits)
    {
        // The letter number follows the 19-character prefix "sound: letterHangok"; a picture fits
        // when its frame lies in First..Last, so letter 1 takes frames 7 to 13.
        var letter = int.Parse(play.Lines.Last(l => l.StartsWith("sound: letterHangok")).Substring(19));
        return Enumerable.Range(0, 6).First(i => (First[letter] <= Picture(play, "picOnButtons" + i) && Picture(play, "picOnButtons" + i) <= Last[letter]) == fits);
    }

    [Fact]
    public void TwelveFittingPicturesBuildThePyramid()
    {
        var play = new Play("Piramida").Do("wait 1");
        var first = Picture(play, "picOnButtons" + Button(play, true));
        for (var brick = 0; brick < 12 && play.End == null; brick++)
        {
            // From the second brick on, the first brick shows the picture picked first.
            if (brick == 1) Assert.Equal(first, Picture(play, "picOnPiramidPieces0"));
            // The twelfth brick is chosen from lastLvlButtons instead of buttons.
            var right = "click " + (brick == 11 ? "lastLvlButtons" : "buttons") + Button(play, true);
            play.Do(right, "wait 1", "click checkBtn");
            // The right picture tapped and checked again before the next brick counts no more.
            if (brick == 0) play.Do(right, "wait 1.1", "click checkBtn");
            play.Do("wait 2.5");
        }
        Assert.Equal("GOOD", play.End);
        Assert.Equal(12, play.Lines.Count(l => l == "ok"));
    }

    [Fact]
    public void TheCheckWaitsForThePicturesNameAndThreeWrongChecksLose()
    {
        var play = new Play("Piramida").Do("wait 1");
        var wrong = "click buttons" + Button(play, false);
        // A check within 0.9 s of the pick is ignored; at 1 s one check counts, and the second
        // check right after it costs nothing.
        play.Do(wrong, "click checkBtn", "wait 0.9", "click checkBtn");
        Assert.DoesNotContain("bad click", play.Lines);
        play.Do("wait 0.1", "click checkBtn", "click checkBtn");
        Assert.Single(play.Lines, "bad click");
        // reloadSoundBtn replays the letter, and each wrong pick checked after 1 s costs one more
        // life, the third ending the game.
        play.Do("click reloadSoundBtn", wrong, "wait 1", "click checkBtn", wrong, "wait 1");
        Assert.Null(play.End);
        play.Do("click checkBtn");
        Assert.Equal("BAD", play.End);
    }
}
