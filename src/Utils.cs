/*
 * Gets a component of type T from a game object, adding one first when none exists.
 */
using UnityEngine;

public static class GameObjectExtension
{
    public static T GetOrAddComponent<T>(this GameObject target) where T : Component
    {
        var component = target.GetComponent<T>();
        return component != null ? component : target.AddComponent<T>();
    }
}

public class ReadOnlyAttribute : PropertyAttribute
{
}
