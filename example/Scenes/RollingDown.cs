using UnityEngine;

public static partial class Scenes
{
    /// <summary>Four wheels with WheelBehavior and a circle collider; the people in the cart with
    /// PeopleBehavior and a polygon collider; the obstacles "hole" and "rock" and the birds
    /// "bird_black" and "bird_gri" with trigger colliders; the first ground named "ground"; six
    /// backgrounds shown by movingWithBg; the clickable up and down buttons; the hit effect.</summary>
    public static void RollingDown(SceneBuilder b)
    {
        var game = (RollingDown)b.Script;
        foreach (var wheel in b.Fields("wheels"))
        {
            wheel.AddComponent<CircleCollider2D>();
            wheel.AddComponent<WheelBehavior>().reference = game;
        }
        var people = b.Field("peopleInCart");
        people.AddComponent<PolygonCollider2D>();
        people.AddComponent<PeopleBehavior>().reference = game;
        var names = new[] { "hole", "rock", "bird_black", "bird_gri" };
        var hazards = new[] { b.Field("obstacle", 0), b.Field("obstacle", 1), b.Field("birds", 0), b.Field("birds", 1) };
        for (var i = 0; i < hazards.Length; i++)
        {
            hazards[i].name = names[i];
            hazards[i].AddComponent<PolygonCollider2D>().isTrigger = true;
        }
        b.Field("grounds", 0).name = "ground";
        b.Sequence(b.Field("movingWithBg"), 6);
        b.Clickable(b.Field("upBtn"));
        b.Clickable(b.Field("downBtn"));
        b.Prefab(b.Field("effect"));
    }
}
