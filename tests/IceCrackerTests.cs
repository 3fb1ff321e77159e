/*
 * Plays the ice game: a stick is picked, then the spots that show its colour are clicked to crack
 * them. Spots scans five sets of twelve colour spots and keeps those in the active hierarchy whose
 * shown colour matches the stick's, or differs from it. The tests cover the win after twelve
 * cracks, lives lost once per stick picked, and the stick's hit and return.
 */
using System.Linq;
using Xunit;

public class IceCrackerTests
{
    /// <summary>The spots in view showing the stick's colour (or another), as a player sees them.</summary>
    private static string[] Spots(Play play, string stick, bool same) =>
        Enumerable.Range(1, 5).SelectMany(n => Enumerable.Range(0, 12).Select(i => "set" + n + "Colors" + i))
            .Where(s => play.Session.Find(s).activeInHierarchy && (play.Shown(s) == play.Shown(stick)) == same).ToArray();

    [Fact]
    public void EachStickCracksItsColoursTwelveSpotsWin()
    {
        var play = new Play("IceCracker").Do("wait 1");
        for (var i = 0; i < 5; i++)
        {
            var stick = "stick" + i;
            play.Do("click " + stick);
            // Spots is read again after each stick is picked, and the 1 s wait per hit lets the
            // stick come back.
            foreach (var spot in Spots(play, stick, true)) play.Do("click " + spot, "wait 1");
        }
        Assert.Equal("GOOD", play.End);
        Assert.Equal(12, play.Lines.Count(l => l == "ok"));
    }

    [Fact]
    public void SpotsOfAnotherColourLoseTheLivesOncePerStickPicked()
    {
        var play = new Play("IceCracker").Do("wait 1");
        var wrong = Spots(play, "stick0", false);
        // A spot clicked before any stick costs nothing; with stick0 picked the first wrong spot
        // costs a life, and repeats cost none until stick0 is picked again.
        play.Do("click " + wrong[0], "click stick0", "click " + wrong[0], "click " + wrong[0]);
        Assert.Single(play.Lines, "bad click");
        play.Do("click stick0", "click " + wrong[0]);
        Assert.Equal(2, play.Lines.Count(l => l == "bad click"));
        play.Do("click " + wrong[1]);
        Assert.Equal("BAD", play.End);
    }

    [Fact]
    public void TheStickCracksTheSpotAndComesBackBeforeTheNextHit()
    {
        var play = new Play("IceCracker").Do("wait 1", "click stick1", "click stick2");
        // Picking stick2 after stick1 moves the outline to stick2 alone.
        Assert.False(play.Session.Find("stick1").GetComponentInChildren<_2dxFX_Outline>().enabled);
        Assert.True(play.Session.Find("stick2").GetComponentInChildren<_2dxFX_Outline>().enabled);
        var spots = Spots(play, "stick2", true);
        var stick = play.Session.Find("stick2").transform;
        var home = stick.position;
        // A second spot clicked while the stick is away does not score: at 0.2 s the stick is off
        // home, at 1 s it is back, with one ok, the first spot hidden and a cracks clone at its
        // position.
        play.Do("click " + spots[0], "click " + spots[1], "wait 0.2");
        Assert.NotEqual(home, stick.position);
        play.Do("wait 0.8");
        Assert.Equal(home, stick.position);
        Assert.Single(play.Lines, "ok");
        Assert.False(play.Session.Find(spots[0]).activeSelf);
        Assert.Equal(play.Session.Find(spots[0]).transform.position, play.Session.Find("cracks(Clone)").transform.position);
    }
}
