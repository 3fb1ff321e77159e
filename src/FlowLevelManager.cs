/*
 * Steps through the levels prefabs one at a time: each is cloned, activated and watched for
 * LevelDone, which advances the index and builds the next clone until the last one finishes and
 * die(1) is called. The restart button rebuilds the current level from its prefab, and background
 * music is started on a loop once.
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Events;
using EduUtils.Sound;

public class FlowLevelManager : MainGameScript
{
    [ReadOnly]
    public GameObject currentLevel;

    [ReadOnly]
    public int currentLevelIndex;

    public FlowLevel[] levels;

    public GameObject restartButton;

    public AudioClip bg;
    private SoundManager sManager;

    private SoundClip bgClip;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();


        bgClip = sManager.addSound(bg, "BACKGROUND");

        sManager.getLayerByName("BACKGROUND").Volume *= 0.126f;


		sManager.Play(bgClip).loop = true;

        restartButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += reloadGame;
        RenderLevel();
    }

    private void reloadGame(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.DOWN)
        {
            RenderLevel();
        }
    }

    private void RenderLevel() {
        // Lines are removed first because their renderers are created at the scene root and are
        // not destroyed with the level.
        if(currentLevel != null) {
            currentLevel.GetComponent<FlowLevel>().removeAllLines();
            Object.Destroy(currentLevel);
        }
        currentLevel = Instantiate(levels[currentLevelIndex].gameObject);
        currentLevel.SetActive(true);

        currentLevel.GetComponent<FlowLevel>().LevelDone += HandleLevelDone;
    }

    private void HandleLevelDone(bool success) {
        // With three levels, finishing index 2 gives 2 + 1 == 3 and ends the game instead of
        // advancing.
        if(currentLevelIndex + 1 == levels.Length) {
            Debug.Log("End game good!");
            currentLevel.GetComponent<FlowLevel>().removeAllLines();
            die(1); 

            return;
        }

        Debug.Log("End level good!");
        currentLevelIndex++;
        RenderLevel();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
