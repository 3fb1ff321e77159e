using UnityEngine;

public static partial class Scenes
{
    /// <summary>The scarecrow prefab with a trigger collider and SperietoareHit; the arrow at the
    /// bottom, below the scarecrows' heights, with its body and a collider, and its pulled-back
    /// place under it; the zone "outOfZone" around the field, a trigger with OutOfZone.</summary>
    public static void SperietoareShooter(SceneBuilder b)
    {
        var game = (SperietoareShooter)b.Script;
        var scarecrow = b.Prefab(b.Field("sperietoare"));
        scarecrow.AddComponent<BoxCollider2D>().isTrigger = true;
        scarecrow.AddComponent<SperietoareHit>().reference = game;
        var arrow = b.Field("arrow");
        arrow.AddComponent<Rigidbody2D>();
        arrow.AddComponent<BoxCollider2D>();
        arrow.transform.position = new Vector3(0, -4, 0);
        b.Field("backPos").transform.position = new Vector3(0, -4.5f, 0);
        var zone = b.Object<OutOfZone>("outOfZone");
        zone.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        zone.reference = game;
    }
}
