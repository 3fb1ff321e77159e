using UnityEngine;

public static partial class Scenes
{
    /// <summary>The 28 clickable dress buttons in seven rows of four, 2.98 apart as the arrows
    /// scroll them, three rows in view; each shows one of the 28 pieces (odd red, even blue), each
    /// piece blurred once picked; the two arrows and replayHang clickable; the effect a prefab.</summary>
    public static void CavalerDresser(SceneBuilder b)
    {
        var buttons = b.Fields("dressButtons");
        for (var i = 0; i < buttons.Length; i++)
        {
            buttons[i].AddComponent<BoxCollider2D>();
            buttons[i].transform.position = new Vector3(-4.5f + 3 * (i % 4), 2.98f * (1 - i / 4), 0);
            b.Sequence(buttons[i], 28, k => (k % 2 != 0 ? "red" : "blue") + k, typeof(_2dxFX_Blur));
        }
        b.Clickable(b.Field("arrowUp"));
        b.Clickable(b.Field("arrowDown"));
        b.Clickable(b.Field("replayHang"));
        b.Prefab(b.Field("effect"));
    }
}
