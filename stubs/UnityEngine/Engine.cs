// Stand-in for the Unity player loop: the host (example/ or a test) calls Engine.Step() once per
// fixed frame of 0.02 s. In a frame: Start, Update, FixedUpdate, due Invoke calls, the tweens, then
// the Destroy calls made during the frame. Contacts between objects are given by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        private static long serials;
        private static long frame;
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        private static readonly List<(Object obj, double at)> pendingDestroy = new List<(Object, double)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Called by the tween replacement at the end of each frame.</summary>
        internal static event Action LateFrame;

        private class InvokeCall
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float repeat;
        }

        internal static long NextSerial() => ++serials;

        public static double Now => frame * (double)FrameTime;

        /// <summary>Drops the whole scene and puts the clock back to zero.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) MarkDestroyed(go);
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            frame = 0;
            Input.Reset();
            ResetHooks?.Invoke();
        }

        /// <summary>Other stand-ins (tweens, sound) clear their own state on Reset.</summary>
        public static event Action ResetHooks;

        internal static void Register(GameObject go) => objects.Add(go);
        internal static void RegisterBehaviour(MonoBehaviour mb) => behaviours.Add(mb);

        public static IEnumerable<GameObject> Objects() => objects.Where(o => !o.destroyed).ToList();
        internal static IEnumerable<Component> Components() => objects.Where(o => !o.destroyed).SelectMany(o => o.components).Where(c => !c.destroyed);

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            frame++;
            Input.NextFrame();
            foreach (var mb in behaviours.ToList())
            {
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            // Update runs before FixedUpdate here, and each runs exactly once per frame. Unity
            // runs FixedUpdate first, as many times per frame as fixed steps are due (which may be
            // none), and then Update.
            foreach (var mb in behaviours.ToList()) if (mb.started && Runs(mb)) Call(mb, "Update");
            foreach (var mb in behaviours.ToList()) if (mb.started && Runs(mb)) Call(mb, "FixedUpdate");
            RunInvokes();
            foreach (var ps in Components().OfType<ParticleSystem>().ToList()) ps.Tick();
            // No LateUpdate message is sent. Unity calls LateUpdate on each running behaviour
            // after Update every frame.
            LateFrame?.Invoke();
            RunDestroys();
        }

        /// <summary>Runs frames for the given simulated seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Step();
        }

        private static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        /// <summary>Sends Awake to every component of an active hierarchy that has not had it yet.</summary>
        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken || mb.destroyed) continue;
                mb.awoken = true;
                Call(mb, "Awake");
            }
            foreach (var child in go.transform.children.ToList()) Awaken(child.gameObject);
        }

        private static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message by name, if the behaviour has it.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Find(mb.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            if (ps.Length == 1 && arg is string text && ps[0].ParameterType != typeof(string) && ps[0].ParameterType != typeof(object))
                arg = Convert.ChangeType(text, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
            try
            {
                m.Invoke(mb, ps.Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                // As in the engine, an exception in one script is logged and the frame goes on.
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + mb.GetType().Name + "." + name);
            }
            return true;
        }

        internal static void Send(GameObject go, string name, object arg)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) Call(mb, name, arg);
        }

        /// <summary>A contact between two objects: trigger or collision messages to both.</summary>
        public static bool Contact(GameObject a, GameObject b)
        {
            var ca = a.GetComponent<Collider2D>();
            var cb = b.GetComponent<Collider2D>();
            // No Rigidbody2D is needed here and positions are not checked. Unity sends these
            // messages only when at least one of the two colliders is attached to a Rigidbody2D.
            if (ca == null || cb == null || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy) return false;
            if (ca.isTrigger || cb.isTrigger)
            {
                Send(a, "OnTriggerEnter2D", cb);
                Send(b, "OnTriggerEnter2D", ca);
            }
            else
            {
                Send(a, "OnCollisionEnter2D", new Collision2D(cb));
                Send(b, "OnCollisionEnter2D", new Collision2D(ca));
            }
            return true;
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat) =>
            invokes.Add(new InvokeCall { target = mb, method = method, due = Now + time, repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour mb, string method) =>
            invokes.RemoveAll(i => i.target == mb && (method == null || i.method == method));

        private static void RunInvokes()
        {
            foreach (var call in invokes.OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(call) || call.due > Now + 1e-6) continue;
                if (call.target.destroyed)
                {
                    invokes.Remove(call);
                    continue;
                }
                if (call.repeat > 0f) call.due += call.repeat;
                else invokes.Remove(call);
                Call(call.target, call.method);
            }
        }

        internal static void ScheduleDestroy(Object obj, float t) => pendingDestroy.Add((obj, Now + t));

        private static void RunDestroys()
        {
            foreach (var d in pendingDestroy.Where(d => d.at <= Now + 1e-6).ToList())
            {
                pendingDestroy.Remove(d);
                DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                go.transform.parent?.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb) behaviours.Remove(mb);
            }
            else obj.destroyed = true;
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) behaviours.Remove(mb);
            }
            foreach (var child in go.transform.children.ToList()) MarkDestroyed(child.gameObject);
        }
    }
}
