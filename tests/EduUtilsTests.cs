/*
 * Checks the framework pieces the games build on against a simulated engine: the no-repeat
 * randomizer and its rules, paired array shuffles, child-sequence display, the life counter,
 * layered sound volume, pointer events and grid indexing. The constructor resets the engine and
 * seeds Unity's generator with 7, so each fact starts from the same state and draws the same
 * numbers. Tests move time and input only through Engine.Step, Engine.Run and Input, then read the
 * scene back to check the result.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using UnityEngine;
using Xunit;

/// <summary>The rules of the framework that the games rest on.</summary>
public class EduUtilsTests
{
    /// <summary>
    /// xUnit builds a new instance for each fact, so this reset and reseed run before every test;
    /// without them, engine state and random draws from an earlier test could carry over.
    /// </summary>
    public EduUtilsTests()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(7);
    }

    [Fact]
    public void RandomizerRepeatsNoValueUntilTheRangeIsUsedUp()
    {
        // The range 3..7 is inclusive at both ends, so five draws must give 3, 4, 5, 6 and 7 once
        // each, and the next five start a new round that covers all five again.
        var r = new Randomizer(3, 7);
        var first = Enumerable.Range(0, 5).Select(_ => r.getRandom()).ToList();
        Assert.Equal(new[] { 3, 4, 5, 6, 7 }, first.OrderBy(v => v));
        var second = Enumerable.Range(0, 5).Select(_ => r.getRandom()).ToList();
        Assert.Equal(new[] { 3, 4, 5, 6, 7 }, second.OrderBy(v => v));

        // One draw into the third round, Reset on the rule must drop the values already drawn;
        // otherwise the fifth draw would open a new round and could repeat one of the four before
        // it.
        r.getRandom();
        r.randomRule.Reset();
        Assert.Equal(5, Enumerable.Range(0, 5).Select(_ => r.getRandom()).Distinct().Count());

        // addBlock carries r's last value into a fresh randomizer, whose first four draws (the
        // five values less the blocked one) must all avoid it.
        var other = new Randomizer(3, 7);
        other.randomRule.addBlock(r.randomRule.getLastBlock());
        Assert.DoesNotContain(r.randomRule.getLastBlock(), Enumerable.Range(0, 4).Select(_ => other.getRandom()));
    }

    [Fact]
    public void WholeRangeDrawsAndSemiRandomOnlyAvoidTheLastValue()
    {
        // getRandom(true) draws from the whole range, so over 40 draws the value just blocked must
        // still come up, and these draws must leave getLastBlock unchanged.
        var r = new Randomizer(0, 9);
        var blocked = r.getRandom();
        var whole = Enumerable.Range(0, 40).Select(_ => r.getRandom(true)).ToList();
        Assert.Contains(blocked, whole);
        Assert.Equal(blocked, r.randomRule.getLastBlock());

        // SemiRandom over 0..2 forbids only a repeat of the value just drawn: no two neighbours
        // are equal, yet at least one of the first ten groups of three misses a value, which the
        // round-based rule above never does.
        var semi = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(0, 2);
        var draws = Enumerable.Range(0, 30).Select(_ => semi.getRandom()).ToList();
        Assert.All(draws.Zip(draws.Skip(1)), p => Assert.NotEqual(p.First, p.Second));
        Assert.Contains(Enumerable.Range(0, 10), b => draws.Skip(3 * b).Take(3).Distinct().Count() < 3);
    }

    [Fact]
    public void RandomizeSameOrderKeepsTwoArraysPaired()
    {
        // randomizeSameOrder takes no order argument, so the permutation from the preceding
        // randomize call must be kept and applied to names, leaving each name paired with its
        // number; with the seed at 7 the shuffle is repeatable and must change the order.
        var numbers = Enumerable.Range(0, 12).ToArray();
        var names = numbers.Select(n => "n" + n).ToArray();
        ArrayUtils.randomize(ref numbers);
        ArrayUtils.randomizeSameOrder(ref names);
        Assert.NotEqual(Enumerable.Range(0, 12), numbers);
        Assert.Equal(numbers.Select(n => "n" + n), names);
    }

    [Fact]
    public void ObjectSequenceShowsExactlyOneChild()
    {
        // The sequence starts on child 0 with the other three hidden, and setting
        // CurrentChildIndex switches which single child is active.
        var go = new GameObject("seq");
        for (var i = 0; i < 4; i++) new GameObject("f" + i).transform.SetParent(go.transform);
        var seq = go.AddComponent<ObjectSequence>();
        Assert.Equal(new[] { "f0" }, Shown(go));
        seq.CurrentChildIndex = 2;
        Assert.Equal(new[] { "f2" }, Shown(go));
        Assert.Equal("f2", seq.CurrentChild.name);
    }

    /// <summary>
    /// Names of the direct children that are active themselves, in sibling order; activeSelf
    /// ignores the parent's own state.
    /// </summary>
    private static IEnumerable<string> Shown(GameObject go) =>
        go.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name);

    [Fact]
    public void LifeHudCountsThreeLivesDownToNone()
    {
        // A fresh HUD starts with three lives, and each decreaseLifes returns the count left: 2,
        // then 1, then 0.
        var hud = new GameObject("hud").AddComponent<LifeHUD>();
        Assert.Equal(new[] { 2, 1, 0 }, new[] { hud.decreaseLifes(), hud.decreaseLifes(), hud.decreaseLifes() });
    }

    [Fact]
    public void SoundsPlayAtTheirLayerVolumeAndResetLeavesThemPlaying()
    {
        // The manager is reset before the test and again mid-test; the second reset must put the
        // layer back to volume 1 while leaving the sound that is already playing at its 0.5.
        SoundManager.reset();
        var manager = SoundManager.getInstance();
        // 2000 samples at 1000 Hz on one channel make a 2 s clip, which the Length check reads
        // back.
        var clip = manager.addSound(AudioClip.Create("bg", 2000, 1, 1000, false), "BACKGROUND");
        manager.getLayerByName("BACKGROUND").Volume *= 0.5f;
        var playing = manager.Play(clip);
        Assert.Equal(0.5f, playing.Source.volume);
        Assert.Equal(2f, playing.Sound.Length);

        SoundManager.reset();
        Assert.Equal(1f, manager.getLayerByName("BACKGROUND").Volume);
        // After 1 s of the 2 s clip the sound still plays; after 2.1 s in all it has stopped.
        Engine.Run(1f);
        Assert.True(playing.IsPlaying);
        Assert.Equal(0.5f, playing.Source.volume);
        Engine.Run(1.1f);
        Assert.False(playing.IsPlaying);
    }

    [Fact]
    public void MouseEventsFollowThePointerAndButton()
    {
        new GameObject("cam").AddComponent<Camera>();
        var events = new List<string>();
        GameObject Target(string name, float x)
        {
            var go = new GameObject(name);
            go.transform.position = new Vector3(x, 0, 0);
            go.AddComponent<BoxCollider2D>();
            go.AddComponent<MouseEventSystem>().MouseEvent += (target, type) => events.Add(target.name + " " + type);
            return go;
        }
        var a = Target("a", 0);
        Target("b", 5);
        // Sets the pointer and button 0 for one frame, then advances the engine by a single step.
        void Frame(float x, bool held)
        {
            Input.mousePosition = new Vector3(x, 0, 0);
            Input.SetButton(0, held);
            Engine.Step();
        }

        // With move capture off, pressing on a and dragging to b gives only a DOWN: no ENTER, and
        // releasing over b gives no CLICK on either target.
        Frame(0, true);
        Frame(5, true);
        Frame(5, false);
        Assert.Equal(new[] { "a DOWN" }, events);

        events.Clear();
        // With capture on, ENTER fires for each target the held pointer moves onto, and releasing
        // over a, where the press began, adds a CLICK.
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        Frame(0, true);
        Frame(5, true);
        Frame(0, true);
        Frame(0, false);
        Assert.Equal(new[] { "a DOWN", "b ENTER", "a ENTER", "a CLICK" }, events);
    }

    [Fact]
    public void GridCellsAreReadRowByRowAndNeighboursAreOneStepApart()
    {
        var go = new GameObject("grid");
        for (var i = 0; i < 6; i++) new GameObject("c" + i).transform.SetParent(go.transform);
        // With width 3 the six children form two rows read as grid[row][column]: [1][2] is child 1
        // × 3 + 2 = 5, and child 3 sits at (1, 0).
        var grid = go.AddComponent<GridRep>();
        grid.width = 3;
        Assert.Equal("c5", grid[1][2].name);
        Assert.Equal(new GridPoint(1, 0), grid.getPositionOfDirectChild(go.transform.GetChild(3).gameObject));
        Assert.Equal(6, grid.Count());
        // isNeighbor holds only for points one step apart along one axis: (0,1)-(1,1) is, while
        // the diagonal (0,1)-(1,2) and the two-step (0,0)-(0,2) are not.
        Assert.True(grid.isNeighbor(new GridPoint(0, 1), new GridPoint(1, 1)));
        Assert.False(grid.isNeighbor(new GridPoint(0, 1), new GridPoint(1, 2)));
        Assert.False(grid.isNeighbor(new GridPoint(0, 0), new GridPoint(0, 2)));
    }
}
