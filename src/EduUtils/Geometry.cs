// EduUtils.Geometry: travel times at a fixed speed.
using UnityEngine;

namespace EduUtils.Geometry
{
    /// <summary>The speed of covering a..b in the given seconds.</summary>
    public class TimeCalculator
    {
        private readonly float speed;

        public TimeCalculator(Vector3 a, Vector3 b, float seconds)
        {
            speed = Vector3.Distance(a, b) / seconds;
        }

        /// <summary>The seconds to go from..to at that speed.</summary>
        public float calcTime(Vector3 from, Vector3 to)
        {
            return Vector3.Distance(from, to) / speed;
        }
    }
}
