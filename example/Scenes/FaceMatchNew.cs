public static partial class Scenes
{
    /// <summary>The three family faces above, framed red, brown and yellow, each frame with its negative
    /// effect, and the three clickable ones below with the same frames; the clickable row face prefab of
    /// 27 frames, nine a family, each with its negative effect; each family's ten members under it,
    /// hidden until found; the clickable number buttons showing 1 to 9 and the big numbers, of ten
    /// frames; the two clickable arrows; the effect prefabs.</summary>
    public static void FaceMatchNew(SceneBuilder b)
    {
        var families = new[] { "red", "brown", "yellow" };
        foreach (var face in b.Fields("facesUpLvl1")) b.Sequence(face, 3, i => families[i], typeof(_2dxFX_Negative));
        foreach (var face in b.Fields("facesDownLvl1")) b.Sequence(b.Clickable(face), 3, i => families[i]);
        b.Sequence(b.Clickable(b.Prefab(b.Field("facesDownLvl2"))), 27, i => families[i / 9] + i % 9, typeof(_2dxFX_Negative));
        var peoples = b.Fields("allColorPeoples");
        for (var f = 0; f < 3; f++)
            foreach (var member in b.Fields(families[f] + "People")) b.Under(member, peoples[f]).SetActive(false);
        var numbers = b.Fields("smallNr");
        for (var i = 0; i < numbers.Length; i++) b.Sequence(b.Clickable(numbers[i]), 10, k => "nr" + k).CurrentChildIndex = (uint)(i + 1);
        foreach (var number in b.Fields("bigNr")) b.Sequence(number, 10, k => "nr" + k);
        b.Clickable(b.Field("leftArrow"));
        b.Clickable(b.Field("rightArrow"));
        foreach (var effect in new[] { "bigEffect", "smallEffect", "clickEffect" }) b.Prefab(b.Field(effect));
    }
}
