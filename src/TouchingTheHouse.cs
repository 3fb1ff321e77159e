/*
 * A goal trigger for WoodRotate rounds: while canCheck is true, the entering object is destroyed
 * and an effect is spawned here before goodEnd is called.
 */
using UnityEngine;

public class TouchingTheHouse : MonoBehaviour
{
    public GameObject effect;
    public WoodRotate reference;
    public SpriteRenderer white;

    void Start()
    {
        
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if(reference.canCheck == true)
        {
            Destroy(other.gameObject);
            GameObject eff = Instantiate(effect);
            eff.transform.position = gameObject.transform.position;
            Debug.Log("endRound");
            // Incremented before goodEnd runs, so the tenth success sets counter to 10 and goodEnd
            // ends the game.
            reference.counter++;
            reference.canCheck = false;

            reference.goodEnd();
        }     
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
