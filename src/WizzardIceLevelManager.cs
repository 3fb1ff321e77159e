/*
 * Plays a sequence of prefab levels one at a time. It instantiates the current entry of levels,
 * listens for its LevelDone event, and replaces the instance on restart, on failure, or when
 * advancing. Success on the last level ends the game with die(1).
 */
using UnityEngine;
using EduUtils;
using EduUtils.Events;
using EduUtils.Sound;

public class WizzardIceLevelManager : EduUtils.Interface.MainGameScript
{

    public WizzardLines[] levels;
    public AudioClip bg;
    SoundManager sManager;
    SoundClip bgClip;
    public GameObject restartButton;
    [ReadOnly]
    public GameObject currentLevel;
    [ReadOnly]
    public int currentLevelIndex = 0;
    

    // Use this for initialization
    public void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");

        sManager.getLayerByName("BACKGROUND").Volume *= 0.126f;
        sManager.Play(bgClip).loop = true;

        RenderLevel();
        restartButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += doRestart;
    }

    void doRestart(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            RenderLevel();
        }
    }

    void RenderLevel()
    {
        // Lines are removed before the old instance is destroyed, so a restart or advance starts
        // from a fresh copy.
        if (currentLevel != null)
        {
            currentLevel.GetComponent<WizzardLines>().removeAllLines();
            Destroy(currentLevel);
        }
      
        currentLevel = Instantiate(levels[currentLevelIndex].gameObject);
        currentLevel.SetActive(true);
        // Each new instance gets its own handler, so the destroyed copy's subscription is not
        // needed.
        currentLevel.GetComponent<WizzardLines>().LevelDone += HandleLevelDone;
    }

    private void HandleLevelDone(bool success)
    {
        // A failed level is rebuilt at the same index, so the player retries it.
        if (!success)
        {
            Debug.Log("Bad end!");
            RenderLevel();
        } 
        else
        {
            // The index advances only when another level remains; otherwise the game ends.
            if (currentLevelIndex+1 == levels.Length)
            {
                Debug.Log("End game good!");
                die(1);
            } else
            {
                Debug.Log("End level good!");
                currentLevelIndex++;
                RenderLevel();
            }

        }
    }
}
