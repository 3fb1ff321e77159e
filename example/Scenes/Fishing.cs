using UnityEngine;

public static partial class Scenes
{
    /// <summary>The fish, a clickable prefab showing one of four colours, each colour showing one of
    /// 32 symbols, named good0..good11 and bad12..bad31 as a player tells them apart; the effect a
    /// prefab; the basket's five fish hidden until the catches show them.</summary>
    public static void Fishing(SceneBuilder b)
    {
        var fish = b.Prefab(b.Field("fish"));
        fish.AddComponent<BoxCollider2D>();
        b.Sequence(fish, 4, i => "color" + i);
        foreach (Transform color in fish.transform) b.Sequence(color.gameObject, 32, i => (i < 12 ? "good" : "bad") + i);
        b.Prefab(b.Field("effect"));
        foreach (var fishInBasket in b.Fields("fishBucket")) fishInBasket.SetActive(false);
    }
}
