// EduUtils.Events, the rest: trigger contacts, the end of a particle effect, and animation events
// carrying a string.
using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Events
{
    /// <summary>Raises TriggerEntered when its object's trigger is entered.</summary>
    public class ColliderEventSystem : MonoBehaviour
    {
        public event UnityAction<ColliderEventSystem, Collider2D> TriggerEntered;

        void OnTriggerEnter2D(Collider2D other)
        {
            TriggerEntered?.Invoke(this, other);
        }
    }

    /// <summary>
    /// Raises ParticleSystemDone once, when the particle system on its object (or under it) is no
    /// longer alive.
    /// </summary>
    public class ParticleSystemEvent : MonoBehaviour
    {
        public event UnityAction<ParticleSystemEvent> ParticleSystemDone;

        private ParticleSystem system;
        private bool seenAlive;
        private int waited;
        private bool done;

        void Update()
        {
            if (done)
            {
                return;
            }
            if (system == null)
            {
                system = GetComponentInChildren<ParticleSystem>(true);
            }
            if (system != null && system.IsAlive())
            {
                seenAlive = true;
                return;
            }
            // A system that has just been switched on starts playing at the end of its first frame.
            if (!seenAlive && ++waited < 2)
            {
                return;
            }
            done = true;
            ParticleSystemDone?.Invoke(this);
            OnDone();
        }

        protected virtual void OnDone()
        {
        }
    }

    /// <summary>A ParticleSystemEvent that destroys its object once the effect is done.</summary>
    public class ParticleSystemCleaner : ParticleSystemEvent
    {
        protected override void OnDone()
        {
            Destroy(gameObject);
        }
    }

    /// <summary>Forwards an animation event's string as TweenEventString.</summary>
    public class TweenCallbackHelper : MonoBehaviour
    {
        public event UnityAction<string> TweenEventString;

        /// <summary>Called by the animation event, with its string argument.</summary>
        public void TweenEvent(string argument)
        {
            TweenEventString?.Invoke(argument);
        }
    }
}
