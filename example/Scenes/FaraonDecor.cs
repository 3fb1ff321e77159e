using UnityEngine;

public static partial class Scenes
{
    /// <summary>The five clickable buttons, named as the code compares them, each with its panel of
    /// five clickable options; the five big pieces, hidden until one is applied,
    /// each showing one of five frames; okButton clickable; the effect a prefab.</summary>
    public static void FaraonDecor(SceneBuilder b)
    {
        var names = new[] { "eye", "hair", "lant", "hat", "beard" };
        var buttons = b.Fields("buttons");
        for (var i = 0; i < 5; i++)
        {
            b.Clickable(buttons[i]).name = names[i] + "_button";
            foreach (var option in b.Fields(names[i] + "Small")) b.Clickable(option);
            var piece = b.Field(names[i] + "Big");
            b.Sequence(piece, 5);
            piece.SetActive(false);
        }
        b.Clickable(b.Field("okButton"));
        b.Prefab(b.Field("effect"));
    }
}
