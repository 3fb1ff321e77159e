/// <summary>
/// Each game's part of its scene, beyond the generic fill: a public static method named after the
/// game's class, one file a game.
/// </summary>
public static partial class Scenes
{
}
