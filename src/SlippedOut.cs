/*
 * A trigger zone for failure: the first entry while WoodRotate.canCheck is true clears that flag
 * and calls badEnd, so later entries are ignored.
 */
using UnityEngine;

public class SlippedOut : MonoBehaviour
{
    public WoodRotate reference;

    void Start()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(reference.canCheck == true)
        {
            Debug.Log("wood is out");
            reference.canCheck = false;

            reference.badEnd();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
