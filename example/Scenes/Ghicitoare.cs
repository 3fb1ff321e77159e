using UnityEngine;

public static partial class Scenes
{
    /// <summary>Four clickable pictures, each showing one of the 14 riddle frames, named as the clips;
    /// the character "nano" with its Animator and NanoBackToIdle for the animation event.</summary>
    public static void Ghicitoare(SceneBuilder b)
    {
        foreach (var picture in b.Fields("pictures")) b.Sequence(b.Clickable(picture), 14, i => "hangok" + i);
        b.Clickable(b.Field("reloadSound"));
        b.Prefab(b.Field("effect"));
        var nano = b.Field("animator");
        nano.name = "nano";
        var back = nano.AddComponent<NanoBackToIdle>();
        back.animator = nano.GetComponent<Animator>();
        back.reference = (Ghicitoare)b.Script;
    }
}
