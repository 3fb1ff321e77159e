/*
 * Plays the coal-and-water loading game by clicking numbered tools (shovel0, bucket0 and so on),
 * pressing a check button and ending each tool's clip by sending animComplete, then reads the
 * target counts from the ObjectSequence frames. Load does one full round for a kind, and Show
 * gives the state text that the tests match for visibility, position, alpha and effects.
 */
using EduUtils.GameUtil;
using Xunit;

public class TrainDriverSimulatorTests
{
    /// <summary>The count a target shows: its frame "coalN" or "waterN" is the N-th.</summary>
    private static int Count(Play play, string target) =>
        (int)play.Session.Find(target).GetComponent<ObjectSequence>().CurrentChildIndex + 1;

    /// <summary>Picks the first n tools of a kind and checks them; each tool's clip then ends.</summary>
    private static Play Load(Play play, string tool, string button, int n)
    {
        // Each tool is clicked once before the check, so n clicks offer a count of n.
        for (var i = 0; i < n; i++) play.Do("click " + tool + i);
        play.Do("click " + button);
        // The clips are ended one at a time, in order, a second apart.
        for (var i = 0; i < n; i++) play.Do("wait 1", "send " + tool + i + " animComplete");
        return play;
    }

    /// <summary>
    /// GameSession.Show returns the state text that StartsWith and Contains match below.
    /// </summary>
    private static string Show(Play play, string name) => GameSession.Show(play.Session.Find(name));

    [Fact]
    public void RightCountsForThreeQuestionsWin()
    {
        var play = new Play("TrainDriverSimulator").Do("wait 1");
        // On the easy level the sixth bucket starts hidden.
        Assert.StartsWith("bucket5: hidden", Show(play, "bucket5"));
        for (var q = 0; q < 3; q++)
        {
            // On the easy level every coal target is between 1 and 5.
            Assert.InRange(Count(play, "coalTarget"), 1, 5);
            // Each question is answered by loading exactly the counts the two targets show, coal
            // first and then water.
            Load(play, "shovel", "showelCheckButton", Count(play, "coalTarget"));
            Load(play, "bucket", "waterCheckButton", Count(play, "waterTarget"));
        }
        Assert.Equal("GOOD", play.End);
    }

    [Fact]
    public void TheHardLevelAsksUpToTenOfTheTenTools()
    {
        // Difficulty 1 with seed 2 asks for 8 shovels.
        var play = new Play("TrainDriverSimulator", 1, 2).Do("wait 1");
        Assert.Equal(8, Count(play, "coalTarget"));
        Load(play, "shovel", "showelCheckButton", 8);
        // A passed check of eight ends with goodFX and then "Anim complete!" as the last two
        // lines.
        Assert.Equal(new[] { "sound: goodFX", "Anim complete!" }, play.Lines.GetRange(play.Lines.Count - 2, 2));
    }

    [Fact]
    public void WrongCountsCostALifeOnceTheEffectIsDoneAndTheThirdLoses()
    {
        var play = new Play("TrainDriverSimulator").Do("wait 1");
        // Seed 1 asks for 2 coal, so the one shovel picked before each check is a wrong count.
        Assert.Equal(2, Count(play, "coalTarget"));
        for (var life = 0; life < 3; life++)
        {
            // The shovel1 click after the check gets no effects while the wrong check plays out.
            play.Do("click shovel0", "click showelCheckButton", "click shovel1");
            Assert.DoesNotContain("effects", Show(play, "shovel0") + Show(play, "shovel1"));
            Assert.Null(play.End);
            play.Do("wait 2.5");
        }
        // After three wrong checks there are two "bad click done!" lines, yet the game has ended
        // BAD.
        Assert.Equal(2, play.Lines.FindAll(l => l == "bad click done!").Count);
        Assert.Equal("BAD", play.End);
    }

    [Fact]
    public void APassedCheckDimsItsButtonAndLocksItsToolsTillBothAreDone()
    {
        // A check straight after clicking shovel0 twice plays no badFX.
        var play = new Play("TrainDriverSimulator").Do("wait 1", "click shovel0", "click shovel0", "click showelCheckButton");
        Assert.DoesNotContain("sound: badFX", play.Lines);
        Load(play, "shovel", "showelCheckButton", 2);
        // After the coal check passes, shovel0 is hidden at x -97.
        Assert.StartsWith("shovel0: hidden, at (-97.00", Show(play, "shovel0"));
        Assert.Contains("alpha 0.50", Show(play, "showelCheckButton"));
        // Coal tools stay locked, and the coal target stays at 2, until the water check also
        // passes.
        play.Do("click shovel2");
        Assert.DoesNotContain("effects", Show(play, "shovel2"));
        Assert.Equal(2, Count(play, "coalTarget"));
        Load(play, "bucket", "waterCheckButton", 1);
        // The next question then asks for 3 coal, and the tools and button come back at full
        // alpha.
        Assert.Equal(3, Count(play, "coalTarget"));
        Assert.StartsWith("shovel0: active", Show(play, "shovel0"));
        Assert.Contains("alpha 1.00", Show(play, "showelCheckButton"));
    }
}
