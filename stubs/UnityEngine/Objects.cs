// Stand-in for the Unity engine's object model: Object (with the engine's null for destroyed
// objects), GameObject, Component, Behaviour, MonoBehaviour and Transform. Messages such as
// Awake, Start and Update are found by name through reflection, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal readonly long serial = Engine.NextSerial();

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
        public override int GetHashCode() => serial.GetHashCode();
        /// <summary>
        /// Returns the bare name in this stub, unlike Unity, whose Object.ToString adds the type in
        /// parentheses after the name.
        /// </summary>
        public override string ToString() => name;

        /// <summary>Removes the object at the end of the frame (or after t seconds).</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is null) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static T Instantiate<T>(T original) where T : Object => Cloner.Clone(original, null, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Cloner.Clone(original, null, position, rotation);

        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            Cloner.Clone(original, parent, null, null);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Register(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (activeInHierarchy) Engine.Awaken(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb) Engine.RegisterBehaviour(mb);
            if (activeInHierarchy) Engine.Awaken(this);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children.ToList()) Collect(child.gameObject, includeInactive, found);
        }

        /// <summary>An active object by name, or by a path of names separated by '/'.</summary>
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            return Engine.Objects().FirstOrDefault(go => go.activeInHierarchy && Matches(go.transform, parts, parts.Length - 1));
        }

        private static bool Matches(Transform t, string[] parts, int i)
        {
            if (t is null || t.name != parts[i]) return false;
            return i == 0 || Matches(t.parent, parts, i - 1);
        }

        public void SendMessage(string methodName, object value = null) => Engine.Send(this, methodName, value);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag in this stub: setting it sends no OnEnable or OnDisable, unlike Unity,
        /// which sends those messages when a script is enabled or disabled.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentT;

        public Vector3 localPosition { get; set; }
        private Quaternion rot = Quaternion.identity;

        public Quaternion localRotation
        {
            get => rot;
            set
            {
                var n = Mathf.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w);
                rot = n < 1e-6f ? Quaternion.identity : new Quaternion(value.x / n, value.y / n, value.z / n, value.w / n);
            }
        }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get => parentT;
            set => SetParent(value, true);
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            // Only position and rotation are restored here and localScale is left as it was,
            // unlike Unity, which also changes the local scale so that the world scale stays the
            // same.
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            if (!wasActive && gameObject.activeInHierarchy) Engine.Awaken(gameObject);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        /// <summary>
        /// A root transform gives 0 in this stub, unlike Unity, where root objects are ordered in
        /// the scene and give their place in that order.
        /// </summary>
        public int GetSiblingIndex() => parentT is null ? 0 : parentT.children.IndexOf(this);

        public Vector3 position
        {
            get => parentT is null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT is null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT is null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 lossyScale => parentT is null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return parentT is null ? local : parentT.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var inParent = parentT is null ? p : parentT.InverseTransformPoint(p);
            var v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        public Vector3 TransformVector(Vector3 v)
        {
            var local = localRotation * Vector3.Scale(localScale, v);
            return parentT is null ? local : parentT.TransformVector(local);
        }

        private static float Div(float a, float b) => b == 0f ? 0f : a / b;
    }

    [AttributeUsage(AttributeTargets.All)]
    public class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}
