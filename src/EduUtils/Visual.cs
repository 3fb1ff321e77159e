// EduUtils.Visual: a bar scaled to a percentage, and a sorting layer set on its object's renderer.
using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>Scales its object along x: 100 percent is a scale of 1, 0 is nothing.</summary>
    public class ScalingBar : MonoBehaviour
    {
        private float value = 100f;

        /// <summary>From 0 to 100.</summary>
        public float precentage
        {
            get { return value; }
            set
            {
                this.value = value;
                var scale = transform.localScale;
                scale.x = this.value / 100f;
                transform.localScale = scale;
            }
        }
    }

    /// <summary>Puts its object's renderer on the sorting layer named.</summary>
    public class RendererLayer : MonoBehaviour
    {
        [SerializeField]
        private string layer;

        public string sortingLayer
        {
            get { return layer; }
            set
            {
                layer = value;
                Apply();
            }
        }

        void Start()
        {
            Apply();
        }

        private void Apply()
        {
            var target = GetComponent<Renderer>();
            if (target != null && layer != null)
            {
                target.sortingLayerName = layer;
            }
        }
    }
}
