// EduUtils.GameUtil: ObjectSequence shows one child of its object at a time; LifeHUD counts the
// player's lives.
using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Shows exactly one of its children: the one at CurrentChildIndex; the others are inactive.
    /// </summary>
    public class ObjectSequence : MonoBehaviour
    {
        [SerializeField]
        private uint currentChildIndex;

        /// <summary>Setting it shows that child at once, even before the object is awake.</summary>
        public uint CurrentChildIndex
        {
            get { return currentChildIndex; }
            set
            {
                currentChildIndex = value;
                Show();
            }
        }

        /// <summary>The child shown, or null when the index is past the last child.</summary>
        public GameObject CurrentChild
        {
            get
            {
                if (currentChildIndex >= transform.childCount)
                {
                    return null;
                }
                return transform.GetChild((int)currentChildIndex).gameObject;
            }
        }

        void Awake()
        {
            Show();
        }

        private void Show()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(i == currentChildIndex);
            }
        }
    }

    /// <summary>
    /// The player's lives, three at the start. If the object has children (the life icons), the
    /// icon of each life lost is hidden.
    /// </summary>
    public class LifeHUD : MonoBehaviour
    {
        public int lifes = 3;

        /// <summary>Takes one life (none below zero) and returns the lives left.</summary>
        public int decreaseLifes()
        {
            if (lifes > 0)
            {
                lifes--;
                if (lifes < transform.childCount)
                {
                    transform.GetChild(lifes).gameObject.SetActive(false);
                }
            }
            return lifes;
        }
    }
}
