using UnityEngine;

public static partial class Scenes
{
    /// <summary>Ten clickable buckets "bucket0".."bucket9" and ten shovels
    /// "shovel0".."shovel9" (each with a tinted child "blade"), each with an Animator and a ToolAnim
    /// whose clip ends with the animComplete event; the targets showing the counts 1..10 ("coal1"..,
    /// "water1"..); the two clickable check buttons with SpriteRenderers; the bad effect prefab with
    /// its particles.</summary>
    public static void TrainDriverSimulator(SceneBuilder b)
    {
        var game = (TrainDriverSimulator)b.Script;
        game.allBuckets = new GameObject[10];
        game.allShowels = new GameObject[10];
        for (var i = 0; i < 10; i++)
        {
            game.allBuckets[i] = TrainTool(b, "bucket", i);
            game.allShowels[i] = TrainTool(b, "shovel", i);
            b.Object("blade", game.allShowels[i]);
        }
        b.Sequence(b.Field("coalTarget"), 10, i => "coal" + (i + 1));
        b.Sequence(b.Field("waterTarget"), 10, i => "water" + (i + 1));
        b.Clickable(b.Field("showelCheckButton")).AddComponent<SpriteRenderer>();
        b.Clickable(b.Field("waterCheckButton")).AddComponent<SpriteRenderer>();
        b.Prefab(b.Field("badFXPrefab")).AddComponent<ParticleSystem>();
    }

    private static GameObject TrainTool(SceneBuilder b, string kind, int i)
    {
        var tool = b.Clickable(b.Object(kind + i));
        tool.AddComponent<Animator>();
        var anim = tool.AddComponent<ToolAnim>();
        anim.targetClipName = kind + "_use";
        anim.idleClipName = "idle";
        return tool;
    }
}
