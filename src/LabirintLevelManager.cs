/*
 * Runs a maze game. It starts looping, quieter background music and shows one level object at a
 * time. It then waits for that level's character to raise LevelDone. Each completion unsubscribes
 * from the old character and shows a randomly chosen level. The fourth completion forces index 9
 * instead, and the fifth ends the game with a good result.
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.GameUtil;
using EduUtils.Sound;
using UnityEngine.UI;

public class LabirintLevelManager : MainGameScript
{
    public AudioClip bg;
    private SoundManager sManager;
    private SoundClip bgClip;
     
    public GameObject[] levels;
    /// <summary>
    /// Index of the level shown first; level 9 is also shown after the fourth completion.
    /// </summary>
    public int currentLevelIndex = 9;

    [ReadOnly]
    public TopDownCharacterControler currentCharacter;

    private int counter = 0;
    /// <summary>
    /// Supplies the next level index for completions other than the fourth and fifth.
    /// </summary>
    private readonly Randomizer lvlRand = new Randomizer(0, 8);

    // Use this for initialization
    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");

        //Just diminishing the volume a little bit.
        sManager.getLayerByName("BACKGROUND").Volume = sManager.getLayerByName("BACKGROUND").Volume * 0.126f;

        sManager.Play(bgClip).loop = true;

        this.renderLevel();
    }

    private void renderLevel()
    {
        foreach (GameObject go in levels)
        {
            go.SetActive(false);
        }

        levels[this.currentLevelIndex].SetActive(true);
        this.currentCharacter = levels[this.currentLevelIndex].GetComponentInChildren<TopDownCharacterControler>();
        // Each shown level's character gets its own subscription, so only the active level can
        // advance the game.
        this.currentCharacter.LevelDone += levelDone;
    }

    private void levelDone()
    {
        // Without this, showing the same level again would subscribe levelDone twice to the same
        // character.
        this.currentCharacter.LevelDone -= levelDone;

        this.currentLevelIndex = lvlRand.getRandom();
        counter++;
        
        // counter holds completions so far: 1 to 3 show a random level, 4 shows level 9, and 5
        // ends the game.
        if(counter == 4)
        {
            currentLevelIndex = 9;
            renderLevel();
        }
        else if (counter == 5)
        {
            Debug.Log("End game good!");
            die(MainGameScript.EndMode.GOOD);
        }    
        else
        {
            renderLevel();
        }
    }
}
