public static partial class Scenes
{
    /// <summary>The 12 bricks with their grey-scale effect and their pictures of 74 frames, named as the
    /// clips; the four side letters of 10, named as the letter clips; six clickable buttons with their
    /// colour effect, each picture at its button's place and the top brick's buttons there too; the
    /// check and replay buttons; the effect prefab.</summary>
    public static void Piramida(SceneBuilder b)
    {
        foreach (var piece in b.Fields("piramidPieces")) piece.AddComponent<_2dxFX_GrayScale>();
        foreach (var picture in b.Fields("picOnPiramidPieces")) b.Sequence(picture, 74, k => "hangok" + k);
        foreach (var letter in b.Fields("sideLetters")) b.Sequence(letter, 10, k => "letterHangok" + k);
        var buttons = b.Fields("buttons");
        var pictures = b.Fields("picOnButtons");
        var last = b.Fields("lastLvlButtons");
        for (var i = 0; i < buttons.Length; i++)
        {
            b.Clickable(buttons[i]).AddComponent<_2dxFX_ColorRGB>();
            b.Sequence(pictures[i], 74, k => "hangok" + k).transform.position = buttons[i].transform.position;
            b.Clickable(last[i]).AddComponent<_2dxFX_ColorRGB>();
            last[i].transform.position = buttons[i].transform.position;
        }
        b.Clickable(b.Field("checkBtn"));
        b.Clickable(b.Field("reloadSoundBtn"));
        b.Prefab(b.Field("effect"));
    }
}
