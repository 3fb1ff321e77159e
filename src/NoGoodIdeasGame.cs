/*
 * Runs a listening round game: each question plays a recorded word, shows four pictures of which
 * one matches, and the player selects a picture and confirms with OK. Start registers the clips
 * and mouse handlers, then putQ sets up a question. frameClick keeps a single outlined selection,
 * and okBtnClick judges it. A correct answer schedules reloadGame, which either asks the next
 * question or ends the game through die. canClick gates picture selection and replay, canClickOnOK
 * gates the OK button, and both are cleared while a correct answer is being shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.Common;


public class NoGoodIdeasGame : MainGameScript
{


    /// <summary>
    /// Number of questions per game; reloadGame compares asked against it after each correct
    /// answer.
    /// </summary>
    [ReadOnly]
    public int questionsToAsk = 5;


    public GameObject[] pictureFrames;
    public GameObject okBtn;
    public GameObject replayBtn;

    [ReadOnly]
    public int asked = 0;
    [ReadOnly]
    public string correctName;
    [ReadOnly]
    public bool canClick = false;
    [ReadOnly]
    public _2dxFX_Outline selectedOutline;

    /// <summary>
    /// Indexed by picture number 0 to 26; Start wraps entries 0 to 26 of both arrays into the
    /// matching minden_to_ask and minden_to_say slots, so each array must hold at least 27 clips.
    /// </summary>
    public AudioClip[] hangok_to_ask = new AudioClip[27];
    public AudioClip[] hangok_to_say = new AudioClip[27];

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;

    public LifeHUD lifeHUD;
    public GameObject effect;

    private Randomizer qRandom;

    /// <summary>
    /// Select which underscore-separated part of a picture name playWord logs.
    /// </summary>
    private const int NAME_PART_TO_ASK = 1;
    private const int NAME_PART_TO_SAY = 0;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip bgClip;

    private SoundClip[] minden_to_ask = new SoundClip[27];
    private SoundClip[] minden_to_say = new SoundClip[27];

    private AudibleSound curSound;
    private AudibleSound curSoundToSay;
    private int curSoundNr;

    /// <summary>
    /// Frames already judged wrong for the current question; pressing OK on them again costs no
    /// life. putQ replaces the list for each question.
    /// </summary>
    private List<GameObject> clickedAlready = new List<GameObject>();

    private bool canClickOnOK = false;

    void Start()
    {

        Debug.Log("Starting Cap 6 Game 1");

        SoundManager.reset();
        sManager = SoundManager.getInstance();

        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");


        // The background layer is turned down before the music starts looping.
        sManager.getLayerByName("BACKGROUND").Volume *= 0.126f;
        sManager.Play(bgClip).loop = true;

        for (int i = 0; i < 27; i++)
        {
            minden_to_ask[i] = sManager.addSound(hangok_to_ask[i], "VOICE");
            minden_to_say[i] = sManager.addSound(hangok_to_say[i], "VOICE");
        }

        // Draws the asked picture for every question and lives for the whole game, unlike the
        // distractor randomizer that putQ creates fresh each time.
        qRandom = new Randomizer(1, 27);

        foreach (GameObject pic in pictureFrames)
        {
            pic.GetOrAddComponent<MouseEventSystem>().MouseEvent += this.frameClick;
        }

        okBtn.AddComponent<MouseEventSystem>().MouseEvent += this.okBtnClick;
        replayBtn.AddComponent<MouseEventSystem>().MouseEvent += this.doReplay;

        putQ();
    }

 
    void doReplay(GameObject target, MouseEventType type){
         // Replay only works while pictures can be clicked, so it stays silent during the delay
         // after a correct answer.
         if (type == MouseEventType.MouseDown && canClick) {
               playWord(correctName, NAME_PART_TO_ASK);
         }
    }

    void okBtnClick(GameObject target, MouseEventType type) {

        if (type == MouseEventType.MouseDown && canClickOnOK)
        {
            if (!clickedAlready.Contains(selectedOutline.gameObject))
            {

                // The answer is judged by the name of the child the frame's ObjectSequence
                // currently shows, which putQ stored in correctName for the asked picture.
                if (selectedOutline.gameObject.GetComponentInChildren<ObjectSequence>().CurrentChild.gameObject.name == correctName)
                {
                    Debug.Log("good click!");
                    canClickOnOK = false;
                    canClick = false;
                    sManager.Play(goodFXClip);
                    
                    GameObject curEffect = GameObject.Instantiate(effect);
                    curEffect.transform.position = selectedOutline.gameObject.transform.position;
                    

                    // canClickOnOK and canClick were cleared above, so no frame can be selected and
                    // OK cannot score twice during the delay.
                    Invoke("reloadGame", 1.5f);
                } 
                else {
                    // Remembering the frame stops repeated OK presses on the same wrong pick from
                    // each costing a life; the selection stays on that frame.
                    clickedAlready.Add(selectedOutline.gameObject);
                    // Losing the last life ends the game as a loss with die(0).
                    if (lifeHUD.decreaseLifes() == 0)
                    {
                        Debug.Log("end game bad!");
                        die(0);
                    } else
                    {
                        Debug.Log("bad click");
                        sManager.Play(badFXClip);
                    }
                }

             
            }


        }
    }

    private void reloadGame()
    {
        // asked is raised before each question, so with 5 the game ends after the fifth correct
        // answer.
        if (asked >= questionsToAsk) {
            Debug.Log("end game good");
            canClick = false;
            die(1);
        } 
        else
        {
            putQ();
        }
    }

    void frameClick (GameObject target, MouseEventType type) {

        if (type == MouseEventType.MouseDown && canClick)
        {
            // Clicking the outlined frame toggles it off; clicking another frame moves the outline
            // there. After DestroyImmediate the field still references the destroyed component,
            // which Unity's null comparison treats as null, so the next click takes the
            // fresh-selection path.
            if (selectedOutline != null)
            {
                Debug.Log("deselect");
                GameObject selected = selectedOutline.gameObject;
                Object.DestroyImmediate(selectedOutline);
                canClickOnOK = false;
                if (selected == target) { return; }

            }

            if (curSoundToSay != null) { curSoundToSay.Stop(); }

            // putQ stored the 0-based picture number as the sequence index, so the same number
            // picks this frame's spoken clip in minden_to_say.
            int index = (int)target.GetComponentInChildren<ObjectSequence>().CurrentChildIndex;
            curSoundToSay = sManager.Play(minden_to_say[index]);
            selectedOutline = target.AddComponent<_2dxFX_Outline>();
            // Green outline, RGB 44, 191, 61 scaled to the 0 to 1 range Color expects.
            selectedOutline._ColorX = new Color(44.0f / 255.0f, 191.0f / 255.0f, 61.0f / 255.0f);
            selectedOutline._OutLineSpread = 0;
            canClickOnOK = true;
        }
        

    }

    private void putQ () {
        // Clears the previous question's selection so OK cannot judge a frame from the old set of
        // pictures.
        if (selectedOutline != null) { 
            Object.DestroyImmediate(selectedOutline); 
            selectedOutline = null;
        }
        clickedAlready = new List<GameObject>();
        asked++;
        Randomizer otherRandomizer = new Randomizer(1, 27);
        List<int> indexArr = new List<int>();


        // The draw is shifted down by one to index the 27-entry clip arrays and the frames'
        // sequences. Example: a draw of 12 gives picture 11, whose question clip is
        // minden_to_ask[11].
        int askedPicNr = qRandom.getRandom() - 1;
        curSoundNr = askedPicNr;
        Debug.Log(askedPicNr);
        indexArr.Add(askedPicNr);
        //take the rest of pics
        otherRandomizer.randomRule.addBlock(qRandom.randomRule.getLastBlock());

        // Three distractors plus the asked picture fill the four frames set below, so
        // pictureFrames needs at least four entries.
        for (int i = 0; i < 3; i++) {
            indexArr.Add(otherRandomizer.getRandom() - 1);
        }

        // Shuffling puts the asked picture in a random frame; the loop below finds that frame by
        // value to set correctName.
        ArrayUtils.randomizeList<int>(ref indexArr);

        for (int i = 0; i < 4; i++)
        {
            ObjectSequence os = pictureFrames[i].GetComponentInChildren<ObjectSequence>();
            os.CurrentChildIndex = (uint)indexArr[i];
            if (indexArr[i] == askedPicNr)
            {
                correctName = os.CurrentChild.gameObject.name;
            }
        }

        

        playWord(correctName, NAME_PART_TO_ASK);

        canClick = true;


    }

    private void playWord(string wordPair, int index) {

        // Only the name part chosen by index is logged. The clip that plays is picked by
        // curSoundNr from putQ, so both the question and replay play the current question's clip.
        // Stopping the previous sound keeps replays from overlapping.
        string[] parts = wordPair.Split('_');
        Debug.Log("Need to play sound:" + parts[index]);
        if (curSound != null) { curSound.Stop(); }


        curSound = sManager.Play(minden_to_ask[curSoundNr]);
    }

}
