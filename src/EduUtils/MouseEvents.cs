// EduUtils.Events, the mouse: MouseEventProccessor finds the object under the pointer each frame
// and raises the events on that object's MouseEventSystem.
using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Events
{
    public enum MouseEventType
    {
        DOWN,
        CLICK,
        ENTER,
        MouseDown = DOWN,
        MOUSE_DOWN = DOWN,
        Click = CLICK
    }

    /// <summary>The mouse events of its object, which needs a 2D collider to be hit.</summary>
    public class MouseEventSystem : MonoBehaviour
    {
        public event UnityAction<GameObject, MouseEventType> MouseEvent;

        void Awake()
        {
            // Makes sure something delivers the events.
            _ = MouseEventProccessor.Instance;
        }

        internal void Raise(MouseEventType type)
        {
            MouseEvent?.Invoke(gameObject, type);
        }
    }

    /// <summary>
    /// Each frame: DOWN on press over an object, CLICK on release over the object pressed, ENTER
    /// when the held pointer comes onto another object, the last only with captureMouseMouveEvents.
    /// Left button only.
    /// </summary>
    public class MouseEventProccessor : MonoBehaviour
    {
        private static MouseEventProccessor instance;

        public bool captureMouseMouveEvents;

        private GameObject pressed;
        private GameObject lastOver;

        /// <summary>The scene's processor, made on first use (again after a new scene).</summary>
        public static MouseEventProccessor Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("MouseEventProccessor").AddComponent<MouseEventProccessor>();
                }
                return instance;
            }
        }

        void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
        }

        void Update()
        {
            GameObject over = ObjectUnderPointer();
            if (Input.GetMouseButtonDown(0))
            {
                pressed = over;
                Send(over, MouseEventType.DOWN);
            }
            else if (Input.GetMouseButton(0) && captureMouseMouveEvents && over != null && over != lastOver)
            {
                Send(over, MouseEventType.ENTER);
            }
            if (Input.GetMouseButtonUp(0))
            {
                if (over != null && over == pressed)
                {
                    Send(over, MouseEventType.CLICK);
                }
                pressed = null;
            }
            lastOver = over;
        }

        private static GameObject ObjectUnderPointer()
        {
            var cam = Camera.main;
            Vector3 point = cam != null ? cam.ScreenToWorldPoint(Input.mousePosition) : Input.mousePosition;
            var hit = Physics2D.OverlapPoint(point);
            return hit != null ? hit.gameObject : null;
        }

        private static void Send(GameObject target, MouseEventType type)
        {
            if (target == null)
            {
                return;
            }
            foreach (var receiver in target.GetComponents<MouseEventSystem>())
            {
                receiver.Raise(type);
            }
        }
    }
}
