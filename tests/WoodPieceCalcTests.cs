/*
 * Plays the wood sum game by clicking pieces into the total, clicking total pieces back and
 * pressing check, reading each sum from the last printed line that has " = " in it. The tests
 * check wins, losses, the shown term frames and, over several seeds, the range of the terms on
 * each difficulty.
 */
using System.Linq;
using Xunit;

public class WoodPieceCalcTests
{
    /// <summary>The total of the sum shown, as the terms read.</summary>
    private static int Total(Play play) => int.Parse(play.Lines.Last(l => l.Contains(" = ")).Split('=')[1]);

    [Fact]
    public void FourCorrectTotalsWin()
    {
        var play = new Play("WoodPieceCalc").Do("wait 1");
        for (var round = 0; round < 4; round++)
            play.Do(Enumerable.Range(0, Total(play)).Select(i => "click allWoodPieces" + i).Append("click checkBtn").Append("wait 4").ToArray());
        Assert.Equal("GOOD", play.End);
        Assert.Equal(4, play.Lines.Count(l => l == "ok"));
    }

    [Fact]
    public void WrongChecksLoseTheLivesAndEachNeedsAMoveFirst()
    {
        // Checks with no move since the last one are ignored, so only the check after
        // allWoodPieces0 costs a life.
        var play = new Play("WoodPieceCalc").Do("wait 1", "click checkBtn", "click allWoodPieces0", "click checkBtn", "click checkBtn");
        Assert.Single(play.Lines, "bad click");
        // Each of the next two checks follows a move and costs a life, and the third lost life
        // ends the game.
        play.Do("click totalTermWood0", "click checkBtn", "click allWoodPieces3", "click checkBtn");
        Assert.Equal("BAD", play.End);
    }

    [Fact]
    public void TheTotalCountsThePiecesMovedAndAPieceMovedBackLowersIt()
    {
        var play = new Play("WoodPieceCalc").Do("wait 1", "click allWoodPieces0", "click allWoodPieces4", "click allWoodPieces7");
        // Three pieces moved show the term3 frame.
        Assert.Equal("term3", play.Shown("totalTerm"));
        play.Do("click totalTermWood4");
        Assert.Equal("term2", play.Shown("totalTerm"));
        // A piece clicked back returns to the pile and lowers the total to term2.
        Assert.True(play.Session.Find("allWoodPieces4").activeSelf);
        play.Do("click totalTermWood0", "click totalTermWood7");
        // With every piece back, the total is hidden.
        Assert.False(play.Session.Find("totalTerm").activeSelf);
        play.Do(Enumerable.Range(0, Total(play)).Select(i => "click allWoodPieces" + i).Append("click checkBtn").ToArray());
        Assert.Single(play.Lines, "ok");
    }

    [Fact]
    public void TheEasyLevelAddsOneToFourAndTheHardThreeToNineToOneOrTwoUpToTen()
    {
        foreach (var (difficulty, low, high) in new[] { (0, 1, 4), (1, 3, 9) })
            for (var seed = 1; seed <= 8; seed++)
            {
                var play = new Play("WoodPieceCalc", difficulty, seed).Do("wait 0.1");
                // Keeps the words that start with a digit, so "3 + 2 = 5" gives [3, 2, 5].
                var terms = play.Lines.Last(l => l.Contains(" = ")).Split(' ').Where(w => char.IsDigit(w[0])).Select(int.Parse).ToArray();
                Assert.InRange(terms[0], low, high);
                // The second term is 1 or 2, but only 1 when the first is at its top, so the sum
                // is at most 5 on easy and 10 on hard.
                Assert.InRange(terms[1], 1, terms[0] == high ? 1 : 2);
                Assert.Equal("term" + terms[0], play.Shown("firstTerm"));
                Assert.Equal("term" + terms[1], play.Shown("secondTerm"));
                Assert.Equal(terms[0] + terms[1], terms[2]);
            }
    }
}
