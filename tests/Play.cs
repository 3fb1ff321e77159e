using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays a game through example/'s session, as typed commands would, keeping every line it prints.</summary>
public class Play
{
    public List<string> Lines { get; } = new List<string>();
    public GameSession Session { get; }

    public Play(string game, int difficulty = 0, int seed = 1)
    {
        Session = GameSession.Start(game, difficulty, seed, Lines.Add);
    }

    public Play Do(params string[] commands)
    {
        foreach (var c in commands) Session.Execute(c);
        // A game that no longer ends fails here rather than keeping a loop of the test going.
        Assert.True(UnityEngine.Time.time < 600, "the game ran past ten minutes");
        return this;
    }

    public string End => Session.End;

    /// <summary>The name of the child that NAME's ObjectSequence shows.</summary>
    public string Shown(string name) => Session.Find(name).GetComponent<EduUtils.GameUtil.ObjectSequence>().CurrentChild.name;
}
