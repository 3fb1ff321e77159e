// Stand-in for LineRendererPro: keeps the points of a line. Nothing is drawn here.
using System.Collections.Generic;
using UnityEngine;

namespace TheKnightsOfUnity.LineRendererPro
{
    public class LineRendererPro : MonoBehaviour
    {
        public struct LinePoint
        {
            public Vector3 position;
            public float width;
            public Color color;
            public int rounded;
        }

        public List<LinePoint> linePoints = new List<LinePoint>();

        /// <summary>Asks for a redraw of the points: nothing to do without a renderer.</summary>
        public void SetDirty() { }
    }
}
