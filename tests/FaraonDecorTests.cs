using EduUtils.GameUtil;
using Xunit;

public class FaraonDecorTests
{
    [Fact]
    public void OkAfterAPieceIsAppliedWins()
    {
        var play = new Play("FaraonDecor").Do("wait 1", "click okButton");
        Assert.Null(play.End);
        play.Do("click eye_button", "wait 0.5", "click eyeSmall3");
        var eye = play.Session.Find("eyeBig");
        Assert.True(eye.activeSelf);
        Assert.Equal(3u, eye.GetComponent<ObjectSequence>().CurrentChildIndex);
        play.Do("click okButton");
        Assert.Equal("GOOD", play.End);
    }

    [Fact]
    public void OnlyTheOpenPanelsOptionsAnswerAndOnlyItsButtonClosesIt()
    {
        var play = new Play("FaraonDecor").Do("wait 1", "click hairSmall1");
        var option = play.Session.Find("hairSmall1").transform;
        var x = option.position.x;
        play.Do("click hair_button", "wait 0.5", "click eye_button", "click beard_button");
        Assert.Equal(x + 4.47f, option.position.x, 3);
        Assert.Single(play.Lines, "sound: clickFX");
        play.Do("click hair_button", "wait 0.5", "click hairSmall2");
        Assert.Equal(x, option.position.x, 3);
        Assert.False(play.Session.Find("hairBig").activeSelf);
        play.Do("click beard_button", "wait 0.5", "click beardSmall4");
        Assert.Equal(4u, play.Session.Find("beardBig").GetComponent<ObjectSequence>().CurrentChildIndex);
        Assert.False(play.Session.Find("hairBig").activeSelf);
    }
}
