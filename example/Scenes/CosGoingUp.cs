using UnityEngine;

public static partial class Scenes
{
    /// <summary>The basket "cos" at the bar's zero height, carrying "cosColl", its trigger polygon
    /// collider with CosHitBox; the birds with colliders to meet it; the hit effect.</summary>
    public static void CosGoingUp(SceneBuilder b)
    {
        var cos = b.Field("cos");
        cos.transform.position = new Vector3(0, 2.53f, 0);
        var hitBox = b.Under(b.Field("cosColl"), cos);
        hitBox.AddComponent<PolygonCollider2D>().isTrigger = true;
        hitBox.AddComponent<CosHitBox>();
        b.Field("bird0").AddComponent<BoxCollider2D>();
        b.Field("bird1").AddComponent<BoxCollider2D>();
        b.Prefab(b.Field("effect"));
    }
}
