/*
 * Plays the scarecrow shooter by clicking to fire the arrow, then touching it to a scarecrow clone
 * or to outOfZone, checking wins, losses, aim and the arrow's return. Shoot waits 0.2 seconds
 * after each click so the shot is under way before the touch is sent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SperietoareShooterTests
{
    private const string Scarecrow = "sperietoare(Clone)";

    private static Play Shoot(Play play, string at) => play.Do("click " + at, "wait 0.2");

    [Fact]
    public void TenHitsWin()
    {
        var play = new Play("SperietoareShooter").Do("wait 1");
        for (var shot = 0; shot < 10; shot++) Shoot(play, Scarecrow).Do("touch arrow " + Scarecrow, "wait 2");
        Assert.Equal("GOOD", play.End);
        // Ten rounds give exactly ten shoot lines.
        Assert.Equal(10, play.Lines.Count(l => l == "shoot"));
    }

    [Fact]
    public void MissedShotsLoseTheLives()
    {
        // Three misses are needed to lose: two leave the game running.
        var play = Shoot(new Play("SperietoareShooter").Do("wait 1"), "backPos").Do("touch arrow outOfZone");
        Shoot(play, "backPos").Do("touch arrow outOfZone");
        Assert.Null(play.End);
        Shoot(play, "backPos").Do("touch arrow outOfZone");
        Assert.Equal("BAD", play.End);
    }

    [Fact]
    public void TheArrowAimsAtThePointerAndAHitBringsItBack()
    {
        var play = new Play("SperietoareShooter").Do("wait 1", "point " + Scarecrow);
        var arrow = play.Session.Find("arrow").transform;
        var target = play.Session.Find(Scarecrow);
        var aim = Input.mousePosition - arrow.position;
        // The expected angle turns the pointer offset into degrees by dividing by 3.14,
        // multiplying by 180 and subtracting 90, and the z rotation must match to the whole
        // degree.
        Assert.Equal(Mathf.Atan2(aim.y, aim.x) / 3.14f * 180 - 90, arrow.rotation.eulerAngles.z, 0);
        // A second click while the arrow is in flight fires nothing.
        Shoot(play, Scarecrow).Do("click " + Scarecrow);
        Assert.Single(play.Lines, "shoot");
        play.Do("touch arrow " + Scarecrow, "wait 0.1");
        // The hit destroys the clone, which Unity's overloaded == then reports as null, and puts
        // the arrow back at y -4 ready to fire again.
        Assert.True(target == null);
        Assert.Equal(-4f, arrow.position.y);
        Shoot(play, "backPos");
        Assert.Equal(2, play.Lines.Count(l => l == "shoot"));
    }
}
