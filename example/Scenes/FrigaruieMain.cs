using UnityEngine;

public static partial class Scenes
{
    /// <summary>The clickable "frigaruie" prefab showing one of three frames (the first click's timing:
    /// before, in or after the red zone); three faces of three frames; the three load bars under one
    /// parent, each at the start of its sweep; the poof prefab.</summary>
    public static void FrigaruieMain(SceneBuilder b)
    {
        b.Sequence(b.Clickable(b.Prefab(b.Field("frigaruie"))), 3, i => new[] { "early", "red", "late" }[i]);
        foreach (var face in b.Fields("faces")) b.Sequence(face, 3, i => new[] { "waiting", "happy", "sad" }[i]);
        var bars = b.Object("bars");
        var startX = new[] { -8.646f, -2.409f, 3.766f };
        for (var i = 0; i < 3; i++) b.Under(b.Field("loadBars", i), bars).transform.localPosition = new Vector3(startX[i], -5f, 0);
        b.Prefab(b.Field("poofEffect"));
    }
}
