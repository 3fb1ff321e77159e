/*
 * Plays the dress-up game through clicks on its part buttons, its small option pictures and the OK
 * button. Opening a part's panel shifts the options and the background sideways by 4.47, and a
 * picked option sets the frame of the matching big piece. The tests check that OK wins only after
 * a piece is applied, that only the open panel answers, and that clicks during a slide change
 * nothing.
 */
using EduUtils.GameUtil;
using Xunit;

public class FaraonDecorTests
{
    [Fact]
    public void OkAfterAPieceIsAppliedWins()
    {
        // OK with nothing applied must not end the game; picking eyeSmall3 shows eyeBig on frame
        // 3, after which OK wins.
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
        // hairSmall1 clicked while its panel is closed does nothing; once hair is open the option
        // sits 4.47 further right, the eye and beard buttons do not respond, and only one clickFX
        // is logged.
        var x = option.position.x;
        play.Do("click hair_button", "wait 0.5", "click eye_button", "click beard_button");
        Assert.Equal(x + 4.47f, option.position.x, 3);
        Assert.Single(play.Lines, "sound: clickFX");
        // A second click on hair_button closes the panel and moves the option back, so hairSmall2
        // clicked afterwards leaves hairBig hidden.
        play.Do("click hair_button", "wait 0.5", "click hairSmall2");
        Assert.Equal(x, option.position.x, 3);
        Assert.False(play.Session.Find("hairBig").activeSelf);
        play.Do("click beard_button", "wait 0.5", "click beardSmall4");
        Assert.Equal(4u, play.Session.Find("beardBig").GetComponent<ObjectSequence>().CurrentChildIndex);
        Assert.False(play.Session.Find("hairBig").activeSelf);
    }

    [Fact]
    public void AClickDuringASlideLeavesTheButtonsAndTheBackgroundInPlace()
    {
        var play = new Play("FaraonDecor").Do("wait 1");
        var eye = play.Session.Find("eye_button").transform;
        var hair = play.Session.Find("hair_button").transform;
        var bg = play.Session.Find("bg").transform;
        float eyeX = eye.position.x, hairX = hair.position.x, bgX = bg.position.x;
        // Two quick clicks on eye_button with the slide still running must leave the button and bg
        // at their starting x.
        play.Do("click eye_button", "click eye_button", "wait 0.5");
        Assert.Equal(eyeX, eye.position.x, 3);
        Assert.Equal(bgX, bg.position.x, 3);
        // After this sequence bg must sit 4.47 right of its start, the shift of a single open
        // panel.
        play.Do("click eye_button", "wait 0.5", "click eye_button", "click hair_button", "wait 0.5");
        Assert.Equal(bgX + 4.47f, bg.position.x, 3);
        // Closing hair and opening beard leaves hair_button at its starting x, and beardSmall1
        // then shows beardBig.
        play.Do("click hair_button", "wait 0.5", "click beard_button", "wait 0.5", "click beardSmall1");
        Assert.Equal(hairX, hair.position.x, 3);
        Assert.True(play.Session.Find("beardBig").activeSelf);
    }
}
