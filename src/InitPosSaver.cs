/*
 * Saves the object's start position in Start; resetMe moves it back there and makes its
 * Rigidbody2D non-kinematic, but does nothing before Start runs.
 */
using UnityEngine;

public class InitPosSaver : MonoBehaviour
{
    Vector3 position;
    bool hasPos;
    void Start()
    {
        hasPos = true;
        position = transform.position;
    }

    public void resetMe()
    {
        if (hasPos == false) return;

        gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        transform.position = position;
    }

    void Update()
    {
        
    }
}
