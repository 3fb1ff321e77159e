/*
 * Plays the card-pairs game over three levels of 4, 6 and 8 cards. Picture reads the frame index
 * under a card, and integer division by 2 groups each card with its match. The tests check that
 * clicking every pair wins and that a mismatch turns both cards back.
 */
using System.Linq;
using EduUtils.GameUtil;
using Xunit;

public class MemoryGameTests
{
    /// <summary>The picture under a card: frames 2k and 2k+1 make a pair.</summary>
    private static uint Picture(Play play, int level, int card) =>
        play.Session.Find("lvl" + level + "Front" + card).GetComponent<ObjectSequence>().CurrentChildIndex;

    [Fact]
    public void ThreeLevelsOfPairsWin()
    {
        var play = new Play("MemoryGame").Do("wait 1");
        for (var level = 1; level <= 3; level++)
        {
            // Level n has 2n + 2 cards, and frames 4 and 5 both give 4 / 2 = 5 / 2 = 2, so those
            // two cards are clicked as a pair.
            foreach (var pair in Enumerable.Range(0, 2 * level + 2).GroupBy(card => Picture(play, level, card) / 2))
                play.Do("click lvl" + level + "Back" + pair.First(), "click lvl" + level + "Back" + pair.Last(), "wait 1");
            play.Do("wait 3");
        }
        Assert.Equal("GOOD", play.End);
    }

    [Fact]
    public void CardsThatDoNotPairTurnBack()
    {
        var play = new Play("MemoryGame").Do("wait 1");
        var other = Enumerable.Range(1, 3).First(card => Picture(play, 1, card) / 2 != Picture(play, 1, 0) / 2);
        play.Do("click lvl1Back0", "click lvl1Back" + other);
        // The first card's back is hidden while it is face up; after 1.5 s the mismatch logs nem
        // ok and both backs show again.
        Assert.False(play.Session.Find("lvl1Back0").activeSelf);
        play.Do("wait 1.5");
        Assert.Contains("nem ok", play.Lines);
        Assert.True(play.Session.Find("lvl1Back0").activeSelf && play.Session.Find("lvl1Back" + other).activeSelf);
    }
}
