// Stand-in for the Unity engine's Instantiate: clones a hierarchy; each component of the clone is
// a new instance whose public (and serialized) fields are copied from the original; references
// into the cloned hierarchy point at the clone's counterparts; delegates are not copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        public static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            var sourceGo = original as GameObject ?? (original as Component)?.gameObject
                ?? throw new ArgumentException("Only objects and components can be instantiated");
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(sourceGo, map);
            copy.name = sourceGo.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            var t = copy.transform;
            if (parent == null)
            {
                t.localPosition = sourceGo.transform.position;
                t.localRotation = sourceGo.transform.rotation;
            }
            if (parent != null) t.SetParent(parent, false);
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            SetActiveTree(copy, sourceGo, map);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.SetActive(false);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                if (n is MonoBehaviour mb) Engine.RegisterBehaviour(mb);
                map[c] = n;
            }
            foreach (var child in source.transform.children.ToList())
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        private static void SetActiveTree(GameObject copy, GameObject source, Dictionary<Object, Object> map)
        {
            // Children first take their own state; the root's activation then wakes the whole tree.
            foreach (var child in source.transform.children.ToList())
                if (!child.gameObject.activeSelf) ((GameObject)map[child.gameObject]).SetActive(false);
            foreach (var pair in map.Where(p => p.Key is GameObject && p.Key != source))
                ((GameObject)pair.Value).SetActive(((GameObject)pair.Key).activeSelf);
            copy.SetActive(source.activeSelf);
        }

        /// <summary>
        /// Public fields marked NonSerialized are copied here too. Any class instance that is not
        /// an engine object, an array or a generic list is shared with the original by reference.
        /// Unity's Instantiate copies only serialized fields: it deep-copies serializable classes
        /// and leaves other fields at their initial values.
        /// </summary>
        private static bool Copied(FieldInfo f) =>
            !typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsInitOnly && !f.IsLiteral &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.DeclaringType.Assembly == typeof(Engine).Assembly);

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Copied(f)) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array a when !a.GetType().GetElementType().IsValueType:
                    var arr = (Array)a.Clone();
                    for (var i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
                    return arr;
                case Array a:
                    return a.Clone();
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(Remap(item, map));
                    return copy;
                default:
                    return value;
            }
        }
    }
}
