/*
 * Keeps a wheel spinning by chaining relative -359 degree turns of 1.6s each. It reports any rock
 * or hole it touches to RollingDown.hitObstacle.
 */
using UnityEngine;
using DG.Tweening;

public class WheelBehavior: MonoBehaviour {

    public RollingDown reference;

    void Start() {
        this.gameObject.transform.DORotate(new Vector3(0, 0, -359), 1.6f, RotateMode.WorldAxisAdd).SetEase(Ease.Linear).OnComplete(againRot);
    }

    void againRot(){
        this.gameObject.transform.DORotate(new Vector3(0, 0, -359), 1.6f, RotateMode.WorldAxisAdd).SetEase(Ease.Linear).OnComplete(againRot);
    }

    void OnTriggerEnter2D(Collider2D other) {      
        if(other.gameObject.name == "rock" || other.gameObject.name == "hole") {
            Debug.Log("hit Obstacle");

            // Turning the collider off first means each obstacle counts only once per lap.
            other.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            reference.hitObstacle(other.gameObject);
        }   
    }

    void Update() {

    }
}
