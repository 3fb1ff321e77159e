using EduUtils.Events;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Ten mazes "level0".."level9", each with its "character" (collider, Rigidbody2D, the
    /// controller, an Animator on a child "sprite"), a "wall" and its goal: "castle" in level9,
    /// "turn" in the others; the goodEffect prefab with its particles, the characters' effect.</summary>
    public static void LabirintLevelManager(SceneBuilder b)
    {
        var effect = b.Prefab(b.Object("goodEffect")).AddComponent<ParticleSystemCleaner>();
        effect.gameObject.AddComponent<ParticleSystem>();
        var goodFX = SceneBuilder.Clip("goodFX", 1f);
        var levels = new GameObject[10];
        for (var i = 0; i < 10; i++)
        {
            levels[i] = b.Object("level" + i);
            var character = b.Object<TopDownCharacterControler>("character", levels[i]);
            character.goodEffect = effect;
            character.goodFX = goodFX;
            character.gameObject.AddComponent<BoxCollider2D>();
            character.gameObject.AddComponent<Rigidbody2D>();
            b.Object<Animator>("sprite", character.gameObject);
            b.Object<BoxCollider2D>("wall", levels[i]);
            b.Object<BoxCollider2D>(i == 9 ? "castle" : "turn", levels[i]);
        }
        ((LabirintLevelManager)b.Script).levels = levels;
    }
}
