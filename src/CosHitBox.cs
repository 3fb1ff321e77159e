using UnityEngine;

/// <summary>
/// Forwards every 2D trigger entry to the CosGoingUp script on the object named "SCRIPT".
/// </summary>
public class CosHitBox : MonoBehaviour
{
    private CosGoingUp mainReference;
    // Start is called before the first frame update
    void Start()
    {
        mainReference = GameObject.Find("SCRIPT").GetComponent<CosGoingUp>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        mainReference.hitCos();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
