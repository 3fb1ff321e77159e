using UnityEngine;

/// <summary>
/// Exposes a method that puts the animator back in its idle state.
/// </summary>
public class BackToIdleGame2 : MonoBehaviour
{
    public Animator animator;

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
