/*
 * Holds a destionation position and records when the component woke.
 */
using UnityEngine;

public class Bubble: MonoBehaviour {
    
    public Vector3 destionation;
    public float createdTime;

    public void Awake() {
        createdTime = Time.time;
    }
}
