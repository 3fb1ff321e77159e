/*
 * Passes trigger hits from objects named bird_black or bird_gri to RollingDown.hitObstacle. It
 * first disables the bird's PolygonCollider2D, so one bird cannot report twice.
 */
using UnityEngine;


public class PeopleBehavior : MonoBehaviour
{

    public RollingDown reference;

    void Start()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.name == "bird_black" || other.gameObject.name == "bird_gri")
        {
            Debug.Log("hit Obstacle");
            other.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            reference.hitObstacle(other.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
