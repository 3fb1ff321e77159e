using UnityEngine;

public static partial class Scenes
{
    /// <summary>Three levels holding their cards: each clickable back covers a front that shows one
    /// of the 40 pictures, named as the clips; the character "nano" with BackToIdleGame2.</summary>
    public static void MemoryGame(SceneBuilder b)
    {
        var levels = b.Fields("lvls");
        for (var n = 1; n <= 3; n++)
        {
            var backs = b.Fields("lvl" + n + "Back");
            var fronts = b.Fields("lvl" + n + "Front");
            for (var i = 0; i < backs.Length; i++)
            {
                b.Clickable(b.Under(backs[i], levels[n - 1]));
                b.Under(fronts[i], levels[n - 1]).transform.position = backs[i].transform.position;
                b.Sequence(fronts[i], 40, k => "hangok" + k);
            }
        }
        b.Prefab(b.Field("effect"));
        var nano = b.Field("animator");
        nano.name = "nano";
        nano.AddComponent<BackToIdleGame2>().animator = nano.GetComponent<Animator>();
    }
}
