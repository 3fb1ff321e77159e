/*
 * Runs one game without a player. Start finds a concrete MainGameScript subclass by name. The
 * constructor then resets the engine's global state, hooks the game-end and sound events, and
 * builds and activates the scene. Execute splits each typed line into words, and Run turns them
 * into pointer, button and key changes with engine frames between them. Once End is set, no more
 * frames run and later lines are ignored. Find resolves object names for the commands, and Show
 * sums up an object as text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using UnityEngine;

/// <summary>
/// The start: builds a game's scene, runs the engine's frames and plays typed commands, one a line.
/// Every Debug.Log line and what the game ends with go to the output.
/// </summary>
public class GameSession
{
    /// <summary>
    /// The latest session started. Start stops it first, so only one session's handlers stay on the
    /// static events.
    /// </summary>
    private static GameSession current;
    private readonly Action<string> output;

    /// <summary>GOOD or BAD once the game has called die; the run ends there.</summary>
    public string End { get; private set; }

    private GameSession(Type gameType, int difficulty, int seed, Action<string> output)
    {
        this.output = output;
        // Engine, sound and random state are reset before anything is built, so the same game,
        // difficulty and seed start from the same state.
        Engine.Reset();
        SoundManager.reset();
        UnityEngine.Random.InitState(seed);
        DificultyLevel.SelectedDifficulty = difficulty;
        Debug.Output = output;
        // Hooked before the scene is built, so a die or sound during Awake in Activate still
        // reaches the output.
        MainGameScript.GameEnded += Ended;
        AudioSource.Played += Heard;
        var scene = new SceneBuilder(gameType);
        scene.FillFields();
        // Without a public static Scenes method named after the game class, the null-conditional
        // skips the call and the generic fill stands alone.
        typeof(Scenes).GetMethod(gameType.Name, BindingFlags.Static | BindingFlags.Public)?.Invoke(null, new object[] { scene });
        // Activation comes after all filling, so Awake runs on a complete scene.
        scene.Activate();
    }

    /// <summary>Starts a game by its class name; null, with a line said, when there is no such game.</summary>
    public static GameSession Start(string game, int difficulty, int seed, Action<string> output)
    {
        // Only non-abstract MainGameScript subclasses in the same assembly match. The name must
        // match exactly, case included.
        var type = typeof(MainGameScript).Assembly.GetTypes()
            .FirstOrDefault(t => t.Name == game && typeof(MainGameScript).IsAssignableFrom(t) && !t.IsAbstract);
        if (type == null)
        {
            output("unknown game: " + game);
            return null;
        }
        current?.Stop();
        return current = new GameSession(type, difficulty, seed, output);
    }

    /// <summary>Lets go of the engine's global hooks.</summary>
    public void Stop()
    {
        MainGameScript.GameEnded -= Ended;
        AudioSource.Played -= Heard;
    }

    private void Ended(MainGameScript.EndMode mode)
    {
        // Only the first end counts; later die calls are ignored and End is never cleared.
        if (End != null) return;
        End = mode.ToString();
        output("die: " + End);
    }

    /// <summary>
    /// A source without a clip still prints "sound: " with an empty name.
    /// </summary>
    private void Heard(AudioSource source) => output("sound: " + source.clip?.name);

    /// <summary>Runs frames, stopping early once the game has ended.</summary>
    public void Wait(float seconds)
    {
        // The frame count is seconds divided by FrameTime, rounded. For example, 1 second at a
        // frame time of 0.02 runs 50 steps; zero or negative seconds run none.
        for (int i = 0, n = (int)Math.Round(seconds / Engine.FrameTime); i < n && End == null; i++) Engine.Step();
    }

    private void Frame()
    {
        if (End == null) Engine.Step();
    }

    /// <summary>Plays one typed command; false when the command is not known.</summary>
    public bool Execute(string line)
    {
        // A null separator splits on any whitespace, and empty entries are dropped.
        var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines, and every line after the game ends, are accepted as no-ops.
        if (words.Length == 0 || End != null) return true;
        try
        {
            return Run(words);
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            // A missing argument, a bad number or key name, or an unknown object ends up here as
            // its message and a false result.
            output(e.Message);
            return false;
        }
    }

    private bool Run(string[] w)
    {
        switch (w[0])
        {
            // Down and up fall in separate frames, so the game sees the button go down and then
            // come back up.
            case "click":
                Pointer(w[1]);
                Input.SetButton(0, true);
                Frame();
                Input.SetButton(0, false);
                Frame();
                return true;
            case "press":
                Pointer(w[1]);
                Input.SetButton(0, true);
                Frame();
                return true;
            case "point":
                Pointer(w[1]);
                Frame();
                return true;
            case "release":
                Input.SetButton(0, false);
                Frame();
                return true;
            // The button stays down at the current pointer place for the given time, then is
            // released for one frame.
            case "hold":
                Input.SetButton(0, true);
                Wait(Seconds(w[1]));
                Input.SetButton(0, false);
                Frame();
                return true;
            case "key":
                // Key names are matched ignoring case.
                var key = Enum.Parse<KeyCode>(w[1], true);
                Input.SetKey(key, true);
                // Without a duration, the key is held for exactly one frame.
                if (w.Length > 2) Wait(Seconds(w[2]));
                else Frame();
                Input.SetKey(key, false);
                Frame();
                return true;
            case "wait":
                Wait(Seconds(w[1]));
                return true;
            case "touch":
                if (!Engine.Contact(Find(w[1]), Find(w[2]))) output("no contact: a collider is missing or off");
                Frame();
                return true;
            case "send":
                // At most one string argument is passed; extra words are ignored.
                Find(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null);
                Frame();
                return true;
            case "show":
                // The rest of the line is joined, so names with spaces work.
                output(Show(Find(string.Join(" ", w.Skip(1)))));
                return true;
            default:
                output("unknown command: " + w[0]);
                return false;
        }
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same on every machine.
    /// </summary>
    private static float Seconds(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// The pointer takes the object's world position directly.
    /// </summary>
    private void Pointer(string name) => Input.mousePosition = Find(name).transform.position;

    /// <summary>An object by name or path; NAME#k is the k-th of that name (clones), from 0.</summary>
    public GameObject Find(string name)
    {
        // A '#' at index 0 belongs to the name. So "fish#2" gives index 2 and path ["fish"], while
        // "level0/character" needs a "character" whose parent is "level0".
        var hash = name.LastIndexOf('#');
        var index = hash > 0 ? int.Parse(name.Substring(hash + 1)) : -1;
        var path = (hash > 0 ? name.Substring(0, hash) : name).Split('/');
        var all = Engine.Objects().Where(o => PathEnds(o.transform, path, path.Length - 1)).ToList();
        // With an index, the k-th match is taken even if inactive; without one, the first active
        // match is taken, else the first match of any kind.
        var found = index >= 0 ? all.ElementAtOrDefault(index) : all.FirstOrDefault(o => o.activeInHierarchy) ?? all.FirstOrDefault();
        return found ?? throw new ArgumentException("no object " + name);
    }

    /// <summary>
    /// Matching walks up the parents from the last segment, so the path need not reach the root.
    /// </summary>
    private static bool PathEnds(Transform t, string[] path, int i) =>
        t != null && t.name == path[i] && (i == 0 || PathEnds(t.parent, path, i - 1));

    /// <summary>What a player would see of an object.</summary>
    public static string Show(GameObject go)
    {
        var parts = new List<string> { go.activeInHierarchy ? "active" : "hidden", "at " + go.transform.position };
        var sequence = go.GetComponent<ObjectSequence>();
        if (sequence != null) parts.Add("shows " + sequence.CurrentChildIndex + " " + sequence.CurrentChild?.name);
        // The shown child's effects are seen on the object too.
        var effects = go.GetComponents<Behaviour>().Concat(sequence?.CurrentChild?.GetComponents<Behaviour>() ?? new Behaviour[0])
            .Where(b => b.GetType().Name.StartsWith("_2dxFX") && b.enabled).Select(b => b.GetType().Name).ToList();
        if (effects.Count > 0) parts.Add("effects " + string.Join(",", effects));
        var animator = go.GetComponent<Animator>();
        if (animator?.CurrentState != null) parts.Add("plays " + animator.CurrentState);
        var sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null) parts.Add(sprite.enabled ? "alpha " + sprite.color.a.ToString("0.00", CultureInfo.InvariantCulture) : "sprite off");
        // Counts as moving while any DOTween tween targets the transform.
        if (DOTween.Running(go.transform) > 0) parts.Add("moving");
        var source = go.GetComponent<AudioSource>();
        // Volume is printed to three decimals, in invariant culture.
        if (source != null) parts.Add(source.isPlaying ? "plays " + source.clip.name + " at volume " + source.volume.ToString("0.000", CultureInfo.InvariantCulture) : "silent");
        return go.name + ": " + string.Join(", ", parts);
    }
}
