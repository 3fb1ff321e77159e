using UnityEngine;

public static partial class Scenes
{
    /// <summary>Ten levels, each holding two clickable grass patches "grassL_k" with GrassBehavior and
    /// the colour effect, its circle with InitPosSaver, a body and a collider, the house "houseL"
    /// with TouchingTheHouse and the zone "zoneL" with SlippedOut, both triggers; the white screen
    /// starts clear; the clickable reloadBtn; the house's effect.</summary>
    public static void WoodRotate(SceneBuilder b)
    {
        var game = (WoodRotate)b.Script;
        var effect = b.Prefab(b.Object("effect"));
        var clickFX = SceneBuilder.Clip("clickFX", 0.2f);
        game.white.color = new Color(1, 1, 1, 0);
        for (var l = 0; l < 10; l++)
        {
            var level = b.Field("levels", l);
            for (var k = 0; k < 2; k++)
            {
                var grass = b.Clickable(b.Object("grass" + l + "_" + k, level));
                grass.AddComponent<_2dxFX_ColorRGB>();
                var behaviour = grass.AddComponent<GrassBehavior>();
                behaviour.reference = game;
                behaviour.clickFX = clickFX;
            }
            var circle = b.Under(b.Field("circles", l), level);
            circle.AddComponent<InitPosSaver>();
            circle.AddComponent<Rigidbody2D>();
            circle.AddComponent<CircleCollider2D>();
            var house = b.Object<TouchingTheHouse>("house" + l, level);
            house.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            house.effect = effect;
            house.reference = game;
            house.white = game.white;
            var zone = b.Object<SlippedOut>("zone" + l, level);
            zone.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            zone.reference = game;
        }
        b.Clickable(b.Field("reloadBtn"));
    }
}
