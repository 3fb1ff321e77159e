using EduUtils.Events;
using EduUtils.GameUtil;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Two level templates: the first with the shaking "arrow" as target, the second with
    /// "personajele" and its hint "arrow" (hidden by the game). Each holds the character "wizzard"
    /// (a trigger, WizzardMover, its hidden particle "effect") and a "rock" it may run into; the
    /// lives are shared.</summary>
    public static void WizzardIceLevelManager(SceneBuilder b)
    {
        var game = (WizzardIceLevelManager)b.Script;
        b.Clickable(game.restartButton);
        var lives = b.Object<LifeHUD>("lifeHUD");
        game.levels = new[] { WizzardLevel(b, 0, "arrow", lives), WizzardLevel(b, 1, "personajele", lives) };
    }

    private static WizzardLines WizzardLevel(SceneBuilder b, int n, string targetName, LifeHUD lives)
    {
        var level = b.Prefab(b.Object("level" + n)).AddComponent<WizzardLines>();
        level.target = b.Object(targetName, level.gameObject);
        level.target.AddComponent<PolygonCollider2D>();
        level.target.transform.position = new Vector3(-8, -4, 0);
        level.arrow = targetName == "arrow" ? level.target : b.Object("arrow", level.gameObject);
        level.moving = b.Object("wizzard", level.gameObject);
        level.moving.transform.position = new Vector3(-4, -4, 0);
        level.moving.AddComponent<CircleCollider2D>().isTrigger = true;
        var mover = level.moving.AddComponent<WizzardMover>();
        mover.sRenderer = level.moving.AddComponent<SpriteRenderer>();
        mover.lifeHUD = lives;
        mover.goodFX = SceneBuilder.Clip("goodFX", 1f);
        mover.badFX = SceneBuilder.Clip("badFX", 1f);
        var effect = b.Object("effect", level.moving);
        effect.AddComponent<ParticleSystem>();
        mover.effect = effect.AddComponent<ParticleSystemCleaner>();
        effect.SetActive(false);
        var rock = b.Object<BoxCollider2D>("rock", level.gameObject);
        rock.transform.position = new Vector3(-6, -1, 0);
        return level;
    }
}
