using DG.Tweening;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The Level holding twelve birds "bird0".."bird11", each under a holder of its own, with
    /// a PolygonCollider2D, ChickenBird and an Animator whose clips are idle and fly; hand and chimney
    /// with Animators; the smoke looping; the trigger smokeCollider; the intensity bar pulsing between
    /// empty and full; the ten killed-bird markers with their negative effect on.</summary>
    public static void TrainSmoker(SceneBuilder b)
    {
        var level = b.Field("Level");
        var clips = new RuntimeAnimatorController
        {
            animationClips = new[] { new AnimationClip { name = "bird_idle" }, new AnimationClip { name = "bird_fly" } }
        };
        for (var i = 0; i < 12; i++)
        {
            var bird = b.Object("bird" + i, b.Object("birdHolder" + i, level));
            bird.AddComponent<PolygonCollider2D>();
            bird.AddComponent<Animator>().runtimeAnimatorController = clips;
            bird.AddComponent<ChickenBird>();
        }
        b.Field("hand").AddComponent<Animator>();
        b.Field("chimney").AddComponent<Animator>();
        b.Field("smoke").GetComponent<ParticleSystem>().loop = true;
        b.Field("smokeCollider").AddComponent<BoxCollider2D>().isTrigger = true;
        var bar = b.Field("intensityBar");
        bar.transform.localScale = new Vector3(1, 0, 1);
        bar.AddComponent<DOTweenAnimation>();
        foreach (var marker in b.Fields("killedBirds")) marker.AddComponent<_2dxFX_Negative>();
    }
}
