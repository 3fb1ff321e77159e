using UnityEngine;

public static partial class Scenes
{
    /// <summary>The five clickable sticks, each showing one of five colours, each colour outlined
    /// while its stick is picked; the five colour sets, hidden until the game shows one, each holding
    /// its twelve clickable spots that show one of the five colours; the cracks a prefab of seven
    /// frames.</summary>
    public static void IceCracker(SceneBuilder b)
    {
        foreach (var stick in b.Fields("stick")) b.Sequence(b.Clickable(stick), 5, i => "color" + i, typeof(_2dxFX_Outline));
        var sets = b.Fields("colorSets");
        for (var n = 0; n < 5; n++)
        {
            sets[n].SetActive(false);
            foreach (var spot in b.Fields("set" + (n + 1) + "Colors")) b.Sequence(b.Clickable(b.Under(spot, sets[n])), 5, i => "color" + i);
        }
        b.Sequence(b.Prefab(b.Field("cracks")), 7);
    }
}
