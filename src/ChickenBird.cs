/*
 * Calling Fly sets flying and plays the animator's second clip. While flying, each FixedUpdate
 * raises the parent's local y by 0.1 until this object's world y reaches 15, and then clears
 * flying.
 */
using UnityEngine;
using UnityEngine.Animations;

public class ChickenBird : MonoBehaviour
{
    public bool flying;
    private Animator anim;

    private void Start()
    {
        this.anim = gameObject.GetComponent<Animator>();
    }

    public void Fly()
    {
        this.flying = true;
        // Index 1 means the controller must hold at least two clips; their order comes from the
        // controller asset.
        this.anim.Play(this.anim.runtimeAnimatorController.animationClips[1].name);
    }

    private void FixedUpdate()
    {
        if (transform.position.y < 15 && this.flying)
        {
            var pos = transform.parent.localPosition;
            pos.y += 0.1f;
            transform.parent.localPosition = pos;
            if(transform.position.y >= 15)
            {
                this.flying = false;
            }
        }
    }
}
