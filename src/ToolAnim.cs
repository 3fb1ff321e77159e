/*
 * Wraps an Animator so callers can play a target clip or an idle clip by name. It also forwards a
 * completion call to AnimationComplete subscribers, passing this GameObject. Reset drops every
 * subscriber, so handlers added after Play last only until the next Reset.
 */
using UnityEngine;
using UnityEngine.Events;

public class ToolAnim : MonoBehaviour
{
    public int index;
    public string targetClipName;
    public string idleClipName;

    private Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void Play()
    {
        anim.Play(targetClipName);
    }

    public void Reset()
    {
        AnimationComplete = null;
        anim.Play(idleClipName);
    }

    public event UnityAction<GameObject> AnimationComplete;

    /// <summary>
    /// Nothing in this class calls animComplete; the event fires only when something else invokes
    /// it.
    /// </summary>
    public void animComplete()
    {
        if (AnimationComplete != null)
        {
            AnimationComplete(gameObject);
        }
    }
}
