using UnityEngine;

/// <summary>
/// Trigger zone around the field: the arrow leaving it is a missed shot.
/// </summary>
public class OutOfZone : MonoBehaviour
{
    public SperietoareShooter reference;
    public bool canCheck = true;

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Cleared first so one shot costs one life; arrowBack re-arms it.
        if (canCheck && other.gameObject == reference.arrow)
        {
            canCheck = false;
            reference.badShoot();
        }
    }
}
