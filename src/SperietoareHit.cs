using UnityEngine;

/// <summary>
/// Trigger on each scarecrow: the arrow meeting it is a hit; the tenth hit wins.
/// </summary>
public class SperietoareHit : MonoBehaviour
{
    public SperietoareShooter reference;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == reference.arrow)
        {
            reference.counter++;
            // Taken off the stage list as well, so the game's end does not reach a destroyed one.
            reference.obstacleOnStage.Remove(gameObject);
            Destroy(gameObject);
            reference.arrowBack();

            if (reference.counter == 10)
            {
                reference.endGameGood();
            }
        }
    }
}
