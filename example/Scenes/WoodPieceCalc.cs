using UnityEngine;

public static partial class Scenes
{
    /// <summary>The three terms, the first showing 1..9, the second 1..2 and the total 1..10 (term n
    /// shows frame n-1); the pile's ten clickable pieces and their ten clickable twins in the total
    /// row; checkBtn clickable; the white cover clear; the two effects prefabs.</summary>
    public static void WoodPieceCalc(SceneBuilder b)
    {
        b.Sequence(b.Field("firstTerm"), 9, i => "term" + (i + 1));
        b.Sequence(b.Field("secondTerm"), 2, i => "term" + (i + 1));
        b.Sequence(b.Field("totalTerm"), 10, i => "term" + (i + 1));
        foreach (var piece in b.Fields("allWoodPieces")) b.Clickable(piece);
        foreach (var piece in b.Fields("totalTermWood")) b.Clickable(piece);
        b.Clickable(b.Field("checkBtn"));
        b.Field("white").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        b.Prefab(b.Field("effectBig"));
        b.Prefab(b.Field("effectSmall"));
    }
}
