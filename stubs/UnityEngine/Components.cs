// Stand-in for the Unity engine's built-in components: 2D colliders and the point hit test
// (Physics2D.OverlapPoint), Rigidbody2D (keeps what is set on it; no solver), renderers, Animator
// (records the state played), ParticleSystem (plays for its duration, particles live a lifetime),
// AudioClip and AudioSource (play for the clip's length, or loop). No rendering and no audio device.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>Half the box's extent in local units, before the transform's scale.</summary>
        internal virtual Vector2 HalfSize => new Vector2(0.5f, 0.5f);

        /// <summary>
        /// Every shape is tested as an axis-aligned box around the transform's position, ignoring
        /// rotation and any collider offset. So a circle counts as its bounding square and a
        /// polygon as a unit box, whereas Unity tests the collider's true shape.
        /// </summary>
        public bool OverlapPoint(Vector2 point)
        {
            var scale = transform.lossyScale;
            var c = transform.position;
            return Math.Abs(point.x - c.x) <= Math.Abs(HalfSize.x * scale.x) && Math.Abs(point.y - c.y) <= Math.Abs(HalfSize.y * scale.y);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 HalfSize => size * 0.5f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 HalfSize => new Vector2(radius, radius);
    }

    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collision2D(Collider2D other) { collider = other; }
        public Collider2D collider { get; }
    }

    public static class Physics2D
    {
        /// <summary>The enabled collider on an active object whose box holds the point; the newest of several.</summary>
        public static Collider2D OverlapPoint(Vector2 point) => Engine.Components().OfType<Collider2D>()
            .Where(c => c.enabled && c.gameObject.activeInHierarchy && c.OverlapPoint(point))
            .OrderBy(c => c.serial).LastOrDefault();
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
        public float rotation;
        public bool sleeping;

        /// <summary>
        /// Mass is taken as 1 here. With the default force mode, Unity divides the force by the
        /// body's mass.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force * Engine.FrameTime;
        public void Sleep() => sleeping = true;
        public void WakeUp() => sleeping = false;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Behaviour
    {
        public string sortingLayerName = "Default";
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        private readonly List<Vector3> points = new List<Vector3> { Vector3.zero, Vector3.zero };

        public int positionCount
        {
            get => points.Count;
            set
            {
                while (points.Count < value) points.Add(Vector3.zero);
                if (points.Count > value) points.RemoveRange(value, points.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position) => points[index] = position;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();

        /// <summary>The state last played, for the host to show.</summary>
        public string CurrentState { get; private set; }

        public void Play(string stateName) => CurrentState = stateName;
        public void Play(string stateName, int layer, float normalizedTime = 0f) => CurrentState = stateName;
    }

    public class ParticleSystem : Component
    {
        private readonly List<double> births = new List<double>();
        private double playStart;
        private float emitted;
        private bool playing, played;

        public float duration = 1f;
        public bool loop;
        public float startLifetime = 1f;
        public bool playOnAwake = true;
        public bool enableEmission = true;
        public float emissionRate = 10f;
        public float startSpeed = 1f;

        public int particleCount => births.Count;
        public bool isPlaying => playing;

        public void Play()
        {
            playing = played = true;
            playStart = Engine.Now;
        }

        public void Stop() => playing = false;

        public bool IsAlive() => playing || births.Count > 0;

        /// <summary>One frame: plays on activation, emits while playing, lets particles age out.</summary>
        internal void Tick()
        {
            if (!gameObject.activeInHierarchy)
            {
                playing = played = false;
                births.Clear();
                return;
            }
            if (!played && playOnAwake) Play();
            if (playing && !loop && Engine.Now - playStart >= duration) playing = false;
            if (playing && enableEmission)
            {
                emitted += emissionRate * Engine.FrameTime;
                for (; emitted >= 1f; emitted -= 1f) births.Add(Engine.Now);
            }
            births.RemoveAll(b => Engine.Now - b >= startLifetime);
        }
    }

    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency == 0 ? 0f : samples / (float)frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    public class AudioSource : Behaviour
    {
        private double startedAt;
        private bool playing;

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public bool isPlaying => playing && clip != null && (loop || Engine.Now - startedAt < clip.length);

        /// <summary>What a player would hear: raised when a source starts playing.</summary>
        public static event Action<AudioSource> Played;

        /// <summary>
        /// This stub plays even on a disabled source or on an inactive object. Unity refuses both
        /// with a warning.
        /// </summary>
        public void Play()
        {
            playing = true;
            startedAt = Engine.Now;
            Played?.Invoke(this);
        }

        public void Stop() => playing = false;
    }
}
