/*
 * Plays the fishing game by clicking swimming fish clones whose nested frames show a good or bad
 * symbol. Fish lists the clones by index until Find throws, Take picks the first fish in view of
 * the wanted kind that is not yet in its taken list, and Catch repeats this until the log holds
 * enough ok lines. The tests cover the win and its bucket display, lives lost to bad fish, the
 * speed-up after 5 and 13 catches, and how double clicks and two fish at once are counted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EduUtils.GameUtil;
using UnityEngine;
using Xunit;

public class FishingTests
{
    /// <summary>The fish swimming, oldest first.</summary>
    private static List<GameObject> Fish(Play play)
    {
        var fish = new List<GameObject>();
        // Find throws ArgumentException at the first index with no clone, which ends the list;
        // indices run from 0 without gaps, so a fish's place in the list is its clone number.
        try
        {
            while (true) fish.Add(play.Session.Find("fish(Clone)#" + fish.Count));
        }
        catch (ArgumentException)
        {
            return fish;
        }
    }

    /// <summary>The first fish in view whose symbol is good (or bad), as a player sees it, and not yet taken; null if none is there.</summary>
    private static string Take(Play play, bool good, List<GameObject> taken)
    {
        var fish = Fish(play);
        // A fish is in view while |x| < 8; its symbol is the current child of its current child,
        // and it counts as good when that name starts with good.
        var k = fish.FindIndex(f => !taken.Contains(f) && Math.Abs(f.transform.position.x) < 8 &&
            f.GetComponent<ObjectSequence>().CurrentChild.GetComponent<ObjectSequence>().CurrentChild.name.StartsWith("good") == good);
        if (k < 0) return null;
        taken.Add(fish[k]);
        return "fish(Clone)#" + k;
    }

    /// <summary>Catches good fish until the count of catches is reached.</summary>
    private static Play Catch(Play play, int catches)
    {
        while (play.End == null && play.Lines.Count(l => l == "ok") < catches) play.Do(Take(play, true, new List<GameObject>()) is string fish ? "click " + fish : "wait 0", "wait 0.5");
        return play;
    }

    [Fact]
    public void TwentyGoodCatchesWin()
    {
        // Catch counts every ok line so far, so this call stops after 3 catches and the later call
        // adds 17 more; three catches show the first bucket only, twenty show all five and win.
        var play = Catch(new Play("Fishing"), 3);
        Assert.True(play.Session.Find("fishBucket0").activeSelf);
        Assert.False(play.Session.Find("fishBucket1").activeSelf);
        Catch(play, 20);
        Assert.Equal("GOOD", play.End);
        Assert.All(Enumerable.Range(0, 5), i => Assert.True(play.Session.Find("fishBucket" + i).activeSelf));
    }

    [Fact]
    public void BadFishLoseTheLivesAndEachCostsOneLife()
    {
        var play = new Play("Fishing");
        var taken = new List<GameObject>();
        string fish;
        while ((fish = Take(play, false, taken)) == null) play.Do("wait 0.2");
        // The same bad fish clicked twice costs one life, and the taken list keeps it from being
        // picked again; the game must end BAD with exactly two bad click lines.
        play.Do("click " + fish, "click " + fish);
        Assert.Single(play.Lines, "bad click");
        while (play.End == null) play.Do(Take(play, false, taken) is string other ? "click " + other : "wait 0.2");
        Assert.Equal("BAD", play.End);
        Assert.Equal(2, play.Lines.Count(l => l == "bad click"));
    }

    /// <summary>How far the newest fish swims in a second, and how many new fish come in seven.</summary>
    private static string Pace(Play play)
    {
        // The newest fish's distance over one second gives its speed; the second number counts
        // clones that appeared over the whole 7 s, and InvariantCulture keeps the decimal point as
        // a dot.
        var fish = Fish(play);
        var x = fish.Last().transform.position.x;
        play.Do("wait 1");
        var moved = Math.Abs(fish.Last().transform.position.x - x);
        play.Do("wait 6");
        return moved.ToString("0.0", CultureInfo.InvariantCulture) + " " + Fish(play).Count(f => !fish.Contains(f));
    }

    [Fact]
    public void FishComeFasterAfterFiveAndThirteenCatches()
    {
        var play = new Play("Fishing").Do("wait 0.1");
        // The pace goes from 2.1 with 2 new fish to 2.5 with 3 after five catches, and to 3.1 with
        // 7 after thirteen.
        Assert.Equal("2.1 2", Pace(play));
        Assert.Equal("2.5 3", Pace(Catch(play, 5)));
        Assert.Equal("3.1 7", Pace(Catch(play, 13)));
    }

    [Fact]
    public void AFishClickedTwiceCountsOnceAndTheHookComesHomeFromTwoAtOnce()
    {
        var play = new Play("Fishing");
        var hook = play.Session.Find("undita").transform;
        var home = hook.position;
        var taken = new List<GameObject>();
        string fish;
        while ((fish = Take(play, true, taken)) == null) play.Do("wait 0.2");
        // One fish clicked twice must count once, so couner is 1 after a second.
        play.Do("click " + fish, "click " + fish, "wait 1");
        Assert.Equal(1, play.Session.Find("SCRIPT").GetComponent<Fishing>().couner);
        string first = null, second = null;
        while (second == null)
        {
            // A copy of taken lets the second Take skip the first pick, so the two fish differ and
            // neither has already been caught.
            var pair = new List<GameObject>(taken);
            first = Take(play, true, pair);
            second = first == null ? null : Take(play, true, pair);
            if (second == null) play.Do("wait 0.2");
        }
        play.Do("click " + first, "click " + second, "wait 1");
        // Two fish clicked back to back: a second later the hook is back at its starting position
        // and couner has reached 3.
        Assert.Equal(home, hook.position);
        Assert.Equal(3, play.Session.Find("SCRIPT").GetComponent<Fishing>().couner);
    }
}
