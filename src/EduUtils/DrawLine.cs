// EduSoft: a line drawn with the pointer.
using System.Collections.Generic;
using UnityEngine;

namespace EduSoft
{
    /// <summary>
    /// From its creation until StopDraw, follows the pointer while the left button is held: a point
    /// where it starts, then one each time the pointer has moved minDistance. A LineRenderer on
    /// its object shows them.
    /// </summary>
    public class DrawLine : MonoBehaviour
    {
        public List<Vector3> pointsList = new List<Vector3>();
        public List<Vector2> colliderPoints = new List<Vector2>();
        public float minDistance = 0.1f;

        private bool drawing = true;
        private LineRenderer line;

        void Awake()
        {
            line = gameObject.GetOrAddComponent<LineRenderer>();
            line.positionCount = 0;
            if (Input.GetMouseButton(0))
            {
                AddPoint(Pointer());
            }
        }

        void Update()
        {
            if (!drawing || !Input.GetMouseButton(0))
            {
                return;
            }
            var point = Pointer();
            if (pointsList.Count == 0 || Vector3.Distance(pointsList[pointsList.Count - 1], point) >= minDistance)
            {
                AddPoint(point);
            }
        }

        public void StopDraw()
        {
            drawing = false;
        }

        private void AddPoint(Vector3 point)
        {
            pointsList.Add(point);
            colliderPoints.Add(point);
            line.positionCount = pointsList.Count;
            line.SetPosition(pointsList.Count - 1, point);
        }

        private static Vector3 Pointer()
        {
            var cam = Camera.main;
            Vector3 point = cam != null ? cam.ScreenToWorldPoint(Input.mousePosition) : Input.mousePosition;
            point.z = 0f;
            return point;
        }
    }
}
