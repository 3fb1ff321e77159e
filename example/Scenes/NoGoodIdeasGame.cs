using UnityEngine;

public static partial class Scenes
{
    /// <summary>The four clickable picture frames (the field has no length of its own), each with a
    /// child showing one of the 27 pictures, named as word pairs "say_ask"; the OK and replay buttons;
    /// the effect prefab.</summary>
    public static void NoGoodIdeasGame(SceneBuilder b)
    {
        var frames = ((NoGoodIdeasGame)b.Script).pictureFrames = new GameObject[4];
        for (var i = 0; i < frames.Length; i++)
        {
            frames[i] = b.Clickable(b.Object("pictureFrames" + i));
            b.Sequence(b.Object("picture", frames[i]), 27, k => "say" + k + "_ask" + k);
        }
        b.Clickable(b.Field("okBtn"));
        b.Clickable(b.Field("replayBtn"));
        b.Prefab(b.Field("effect"));
    }
}
