using UnityEngine;

/// <summary>
/// Resets the character animator to idle; can be called from an animation event.
/// </summary>
public class NanoBackToIdle : MonoBehaviour
{
    public Animator animator;

    public Ghicitoare reference;
    // Start is called before the first frame update
    void Start()
    {
        
    }


    public void backToIdle()
    {
        animator.Play("idle_nano");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
