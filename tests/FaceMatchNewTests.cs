/*
 * Plays the face-matching game through scripted clicks: each top face is matched to its copy in
 * the bottom row, then the family's members are picked from a scrolling row and their count is
 * chosen on the number buttons. The helpers read what each object shows and turn it into click
 * commands, so the tests follow the random layout as a player would. The tests cover the win,
 * lives lost to wrong picks, when numbers are accepted, hard mode and the scroll limits of the
 * row.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class FaceMatchNewTests
{
    /// <summary>Matches the blinking faces in turn; the families in the order they take their columns.</summary>
    private static string[] MatchFaces(Play play)
    {
        // The three top faces are read before any click, which fixes the family order; each family
        // is then matched by finding the bottom face that shows the same name, with 0.5 s between
        // matches.
        var families = Enumerable.Range(0, 3).Select(i => play.Shown("facesUpLvl1" + i)).ToArray();
        foreach (var family in families)
            play.Do("click facesDownLvl1" + Enumerable.Range(0, 3).First(i => play.Shown("facesDownLvl1" + i) == family), "wait 0.5");
        return families;
    }

    /// <summary>The row's faces of the family, or of the others, as clicks.</summary>
    private static List<string> Row(Play play, string family, bool of = true)
    {
        var faces = new List<string>();
        // Execute of show returns false once no clone has index k, which ends the loop; a face
        // belongs to the family when its shown name starts with the family's name.
        for (var k = 0; play.Session.Execute("show facesDownLvl2(Clone)#" + k); k++)
            if (play.Shown("facesDownLvl2(Clone)#" + k).StartsWith(family) == of) faces.Add("click facesDownLvl2(Clone)#" + k);
        return faces;
    }

    [Fact]
    public void ThreeFamiliesFoundAndCountedWin()
    {
        var play = new Play("FaceMatchNew").Do("wait 1");
        foreach (var family in MatchFaces(play))
        {
            var members = Row(play, family);
            // Once the members are clicked, the number button at index count - 1 is the one that
            // shows the member count.
            play.Do(members.ToArray()).Do("wait 0.5", "click smallNr" + (members.Count - 1), "wait 1.2");
        }
        Assert.Equal("GOOD", play.End);
        Assert.Equal(3, play.Lines.Count(l => l == "done people"));
    }

    [Fact]
    public void AWrongFaceMemberOrNumberCostsALifeOnce()
    {
        var play = new Play("FaceMatchNew").Do("wait 1");
        // The first bottom face that shows a name other than top face 0; clicked twice, it must
        // cost only one life.
        var wrong = "click facesDownLvl1" + Enumerable.Range(0, 3).First(i => play.Shown("facesDownLvl1" + i) != play.Shown("facesUpLvl10"));
        play.Do(wrong, wrong);
        Assert.Single(play.Lines, "bad click");
        var family = MatchFaces(play)[0];
        // A face of another family from the second-level row, also clicked twice, costs the second
        // life and no more.
        var other = Row(play, family, false)[0];
        play.Do(other, other);
        Assert.Equal(2, play.Lines.Count(l => l == "bad click"));
        var members = Row(play, family);
        // smallNr k shows k + 1: this one shows a count other than the members'.
        play.Do(members.ToArray()).Do("wait 0.5", "click smallNr" + members.Count % 4);
        Assert.Equal("BAD", play.End);
    }

    [Fact]
    public void NumbersOpenOnceTheFamilyIsFoundAndHardModeUsesAllNine()
    {
        var play = new Play("FaceMatchNew").Do("wait 1");
        var members = Row(play, MatchFaces(play)[0]);
        // The right number before the members are found, then 9, which easy mode leaves out.
        play.Do("click smallNr" + (members.Count - 1)).Do(members.ToArray()).Do("wait 0.5", "click smallNr8");
        // A number clicked before the members are found must not score, and 9 must be refused
        // without a life, so no ok appears from the endLevel line on and no bad click is logged.
        Assert.DoesNotContain("ok", play.Lines.SkipWhile(l => l != "endLevel"));
        Assert.DoesNotContain("bad click", play.Lines);
        // The extra arguments 1 and 5 select the setting in which the family has nine members, so
        // button 8 is right and bigNr0 shows nr9.
        var hard = new Play("FaceMatchNew", 1, 5).Do("wait 1");
        members = Row(hard, MatchFaces(hard)[0]);
        Assert.Equal(9, members.Count);
        hard.Do(members.ToArray()).Do("wait 0.5", "click smallNr8");
        Assert.Equal("nr9", hard.Shown("bigNr0"));
    }

    [Fact]
    public void TheArrowsScrollTheRowAFaceAtATimeWithinItsEnds()
    {
        var play = new Play("FaceMatchNew").Do("wait 1");
        MatchFaces(play);
        var first = play.Session.Find("facesDownLvl2(Clone)#0").transform;
        play.Do("click leftArrow", "wait 0.5");
        // One left click places the first face at -6.71; seven right clicks move it only five
        // steps, to -6.71 - 5 × 4.41 = -28.76, and one left click brings it back to -24.35.
        Assert.Equal(-6.71f, first.position.x, 2);
        // The last of the nine faces stops once it is left of x 7.
        for (var i = 0; i < 7; i++) play.Do("click rightArrow", "wait 0.5");
        Assert.Equal(-6.71f - 5 * 4.41f, first.position.x, 2);
        play.Do("click leftArrow", "wait 0.5");
        Assert.Equal(-6.71f - 4 * 4.41f, first.position.x, 2);
    }
}
