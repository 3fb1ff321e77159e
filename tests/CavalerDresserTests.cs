/*
 * Plays the CavalerDresser game through a Play object, using scripted commands such as waits and
 * clicks on named objects, and checks its logged lines, its end result and the state of scene
 * objects. The helpers sort the 28 dress buttons by whether the piece each one shows starts with
 * the colour word found among the logged lines. This lets each test pick right and wrong buttons
 * without knowing which colour a run asks for.
 */
using System.Linq;
using EduUtils.GameUtil;
using Xunit;

public class CavalerDresserTests
{
    /// <summary>The dress buttons showing a piece of the colour asked (red or blue, as the voice said), or of the other.</summary>
    private static string[] Buttons(Play play, bool asked) => Enumerable.Range(0, 28).Select(i => "dressButtons" + i)
        .Where(b => Piece(play, b).name.StartsWith(Asked(play)) == asked).ToArray();

    /// <summary>
    /// Lines.Contains matches whole lines only, so this gives "red" when some logged line is
    /// exactly "red" and "blue" otherwise; until the colour line is logged, every run counts as
    /// blue.
    /// </summary>
    private static string Asked(Play play) => play.Lines.Contains("red") ? "red" : "blue";

    private static UnityEngine.GameObject Piece(Play play, string button) => play.Session.Find(button).GetComponent<ObjectSequence>().CurrentChild;

    [Fact]
    public void FourteenPiecesOfTheAskedColourWin()
    {
        var play = new Play("CavalerDresser").Do("wait 2");
        var right = Buttons(play, true);
        play.Do("click " + right[0]);
        var piece = Piece(play, right[0]);
        Assert.True(piece.GetComponent<_2dxFX_Blur>().enabled);
        Assert.True(play.Session.Find("bigCavalerDress" + piece.transform.GetSiblingIndex()).activeSelf);
        play.Do(right.Skip(1).Select(b => "click " + b).ToArray()).Do("wait 2");
        Assert.Equal("GOOD", play.End);
        Assert.Equal(14, play.Lines.Count(l => l == "ok"));
    }

    [Fact]
    public void WrongPicksLoseTheLivesAndEachButtonCountsOnce()
    {
        var play = new Play("CavalerDresser").Do("wait 2");
        var wrong = Buttons(play, false);
        var right = Buttons(play, true);
        // The clicks are wrong[0] twice, right[0] twice and wrong[1] once, and the checks below
        // expect one "bad click" per distinct wrong button and one "ok" for right[0], so a
        // repeated click on the same button is not counted again.
        play.Do("click " + wrong[0], "click " + wrong[0], "click " + right[0], "click " + right[0], "click " + wrong[1]);
        Assert.Equal(2, play.Lines.Count(l => l == "bad click"));
        Assert.Single(play.Lines, "ok");
        play.Do("click " + wrong[2]);
        Assert.Equal("BAD", play.End);
    }

    [Fact]
    public void TheRivalPutsOnAPieceOfTheOtherColourEveryFourSecondsAndWinsWithItsFourteenth()
    {
        var play = new Play("CavalerDresser").Do("wait 0.5");
        var right = Buttons(play, true)[0];
        var rival = Asked(play) == "red" ? "smallBlue" : "smallRed";
        // 0.5 + 4.6 puts this check at 5.1 seconds, when exactly one rival piece is on; after the
        // 51.5-second wait the clock is at 56.6 with no end yet, and by 57.1 the fourteenth piece,
        // rival13, is on and the result is BAD.
        play.Do("click " + right, "wait 4.6");
        Assert.DoesNotContain("ok", play.Lines);
        Assert.True(play.Session.Find(rival + "0").activeSelf);
        Assert.False(play.Session.Find(rival + "1").activeSelf);
        play.Do("wait 51.5");
        Assert.Null(play.End);
        play.Do("wait 0.5");
        Assert.True(play.Session.Find(rival + "13").activeSelf);
        Assert.Equal("BAD", play.End);
    }

    [Fact]
    public void TheArrowsScrollTheListOneRowAtATimeWithinItsEnds()
    {
        var play = new Play("CavalerDresser").Do("wait 2", "click arrowUp", "click arrowDown", "click arrowDown", "wait 0.3");
        var last = play.Session.Find("dressButtons27").transform;
        Assert.Equal(-14.9f + 2.98f, last.position.y, 3);
        for (var i = 0; i < 4; i++) play.Do("click arrowDown", "wait 0.3");
        Assert.Equal(-2.98f, last.position.y, 3);
        play.Do("click arrowUp", "wait 0.3");
        Assert.Equal(-5.96f, last.position.y, 3);
        // The test makes eight arrow clicks but expects only five clickFX lines, so three of the
        // clicks give no sound; between the checks the last button moves in steps of 2.98, from
        // -11.92 to -2.98 and back to -5.96.
        Assert.Equal(5, play.Lines.Count(l => l == "sound: clickFX"));
    }
}
