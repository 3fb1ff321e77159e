using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using EduUtils.GameUtil;
using EduUtils.Interface;
using UnityEngine;

/// <summary>
/// Builds a game's scene in code, as a scene file would hold it: the script on "SCRIPT", a camera,
/// every public field of the script that is left empty filled with a new object named after the
/// field (and its index), then what the game's own scene method adds. [ReadOnly] fields are the
/// game's state and stay as they are. All is built inactive and activated at the end, so Awake
/// sees its fields filled.
/// </summary>
public class SceneBuilder
{
    /// <summary>Holds the top-level objects, inactive, until the scene is activated.</summary>
    private readonly GameObject scene = new GameObject("Scene");
    private int slots;

    public MainGameScript Script { get; }

    /// <summary>Inactive holder of the prefabs: they neither run nor are clicked; their clones do.</summary>
    private readonly GameObject prefabs = new GameObject("Prefabs");

    public SceneBuilder(Type gameType)
    {
        scene.SetActive(false);
        Object("Main Camera").AddComponent<Camera>();
        prefabs.SetActive(false);
        Script = (MainGameScript)Object("SCRIPT").AddComponent(gameType);
    }

    /// <summary>A new top-level object, inactive until the scene is activated.</summary>
    public GameObject Object(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent((parent ?? scene).transform, false);
        return go;
    }

    public T Object<T>(string name, GameObject parent = null) where T : Component => Object(name, parent).AddComponent<T>();

    /// <summary>Fills every public field of the script still empty; arrays keep their initializer's length.</summary>
    public void FillFields()
    {
        foreach (var f in Script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // A [ReadOnly] field is the game's own state, set while it runs, not part of the scene.
            if (f.IsDefined(typeof(ReadOnlyAttribute))) continue;
            var value = f.GetValue(Script);
            if (f.FieldType.IsArray && value is Array array)
            {
                for (var i = 0; i < array.Length; i++)
                    if (array.GetValue(i) == null || array.GetValue(i) is UnityEngine.Object o && o == null)
                        array.SetValue(Make(f.FieldType.GetElementType(), f.Name + i), i);
            }
            else if (value == null || value is UnityEngine.Object obj && obj == null)
            {
                var made = Make(f.FieldType, f.Name);
                if (made != null) f.SetValue(Script, made);
            }
        }
    }

    private object Make(Type type, string name)
    {
        if (type == typeof(AudioClip)) return Clip(name, 1f);
        if (type == typeof(GameObject)) return Object(name);
        if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return Object(name).AddComponent(type);
        return null;
    }

    public static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);

    /// <summary>The object at the script's field, or element index of an array field.</summary>
    public GameObject Field(string field, int index = -1)
    {
        var value = Script.GetType().GetField(field).GetValue(Script);
        if (index >= 0) value = ((IList)value)[index];
        return value as GameObject ?? (value as Component)?.gameObject;
    }

    /// <summary>All objects of an array field.</summary>
    public GameObject[] Fields(string field) =>
        Enumerable.Range(0, ((IList)Script.GetType().GetField(field).GetValue(Script)).Count).Select(i => Field(field, i)).ToArray();

    /// <summary>Gives the object an ObjectSequence of count children, each named by name(i) and holding the given components.</summary>
    public ObjectSequence Sequence(GameObject go, int count, Func<int, string> name = null, params Type[] childComponents)
    {
        for (var i = 0; i < count; i++)
        {
            var child = Object(name != null ? name(i) : go.name + "_" + i, go);
            foreach (var t in childComponents) child.AddComponent(t);
        }
        return go.GetOrAddComponent<ObjectSequence>();
    }

    /// <summary>Makes the object clickable: a box collider, and a place of its own apart from the others.</summary>
    public GameObject Clickable(GameObject go)
    {
        go.GetOrAddComponent<BoxCollider2D>();
        go.transform.position = new Vector3(-100 + 3 * (slots % 40), -100 - 3 * (slots / 40), 0);
        slots++;
        return go;
    }

    /// <summary>Puts a top-level object under another one.</summary>
    public GameObject Under(GameObject go, GameObject parent)
    {
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>Moves the object under the inactive prefab holder.</summary>
    public GameObject Prefab(GameObject go) => Under(go, prefabs);

    /// <summary>Activates the scene at once: Awake runs on every object, in order; an object that an
    /// Awake hides stays hidden. The objects then stand at the top level.</summary>
    public void Activate()
    {
        scene.SetActive(true);
        foreach (Transform t in scene.transform) t.SetParent(null);
        UnityEngine.Object.DestroyImmediate(scene);
    }
}
