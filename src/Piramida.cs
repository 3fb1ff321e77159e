/*
 * Runs a pyramid-building quiz of twelve bricks. For each brick, the player hears the clip for the
 * level's letter value, picks one of six picture buttons, listens to its name and presses the
 * check button. Start registers the clips and handlers and picks four letter values, one per
 * level. doGame fills the buttons with one correct and five distractor pictures and makes the
 * current brick blink. playNameOrCheck voices the selected button and then enables check, which
 * either places the brick and schedules reloadGame or costs a life. reloadGame advances
 * brickCounter and runs doGame again behind a white fade until every brick is placed.
 */
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Visual;
using EduUtils.Sound;
using UnityEngine;
using EduUtils.Common;

public class Piramida : MainGameScript {

    /// <summary>
    /// Indexed by brickCounter. Bricks 0–4 belong to level 0, 5–8 to level 1, 9–10 to level 2 and
    /// 11 to level 3, because reloadGame raises piramidLevelCounter at 5, 9 and 11.
    /// </summary>
    public GameObject[] piramidPieces = new GameObject[12];
    public GameObject[] picOnPiramidPieces = new GameObject[12];
    /// <summary>
    /// One marker per level; doGame sets marker i to frame letterFrames[i] - 1.
    /// </summary>
    public GameObject[] sideLetters = new GameObject[4];
    public GameObject[] buttons = new GameObject[6];
    /// <summary>
    /// check and playNameOrCheck read picOnButtons[i] as the picture on buttons[i], or on
    /// lastLvlButtons[i] for brick 11, so these arrays must stay paired through the shuffles in
    /// doGame.
    /// </summary>
    public GameObject[] picOnButtons = new GameObject[6];
    public GameObject[] lastLvlButtons = new GameObject[6];
    /// <summary>
    /// Indexed by picture frame, since playNameOrCheck plays minden[frame]; the frames 0–73 used in
    /// doGame must stay within this length.
    /// </summary>
    public AudioClip[] hangok = new AudioClip[74];
    /// <summary>
    /// Indexed by letter value minus one, so values 1–10 map to slots 0–9.
    /// </summary>
    public AudioClip[] letterHangok = new AudioClip[10];
    public GameObject effect;
    /// <summary>
    /// Index of the brick being built; when it reaches 12, the pyramid is finished.
    /// </summary>
    public int brickCounter;
    public int piramidLevelCounter;
    public SpriteRenderer white;
    public GameObject checkBtn;

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;
    public LifeHUD lifeHUD;
    public GameObject reloadSoundBtn;

    private bool canClick = true;
    /// <summary>
    /// Only katt turns this on, after a selected name has finished playing, and each check turns it
    /// off again.
    /// </summary>
    private bool canClickOnCheck;
    /// <summary>
    /// doGame's branches handle the letter values 1 through 10 drawn from this randomizer.
    /// </summary>
    private Randomizer letterRand = new Randomizer(1, 10, false);
    /// <summary>
    /// Each picRand supplies the correct frame for one letter value. As fields they keep their
    /// state across bricks, whereas doGame builds its distractor randomizers anew each time.
    /// </summary>
    private Randomizer picRand1 = new Randomizer(0, 6, false);
    private Randomizer picRand2 = new Randomizer(7, 13, false);
    private Randomizer picRand3 = new Randomizer(36, 43, false);
    private Randomizer picRand4 = new Randomizer(67, 73, false);
    private Randomizer picRand5 = new Randomizer(21, 27, false);
    private Randomizer picRand6 = new Randomizer(14, 20, false);
    private Randomizer picRand7 = new Randomizer(28, 35, false);
    private Randomizer picRand8 = new Randomizer(51, 58, false);
    private Randomizer picRand9 = new Randomizer(59, 66, false);
    private Randomizer picRand10 = new Randomizer(44, 50, false);
    private List<int> letterFrames = new List<int>();
    private int letterFrNr = 0;
    /// <summary>
    /// check compares the selected button's picture frame with this value.
    /// </summary>
    private int corrPicFrNr;
    private List<int> badNr;
    private GameObject curSelected;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip bgClip;
    /// <summary>
    /// The voice clip now playing; it is stopped before another voice starts, so two voices never
    /// overlap.
    /// </summary>
    AudibleSound curSound;
    private SoundClip[] minden = new SoundClip[74];
    private SoundClip[] mindenLetters = new SoundClip[10];

    int soundNr = 0;

    // Use this for initialization
    private void Start() {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        sManager.getLayerByName("BACKGROUND").Volume *= 0.126f;
        sManager.Play(bgClip).loop = true;

        //********** Mangement újraolvasó gombjára eső kattintásnak háttérbe zajló esemény hozzárendelése
        reloadSoundBtn.AddComponent<MouseEventSystem>().MouseEvent += soundReplay;

        for (int i = 0; i < hangok.Length; i++)
        {
            minden[i] = sManager.addSound(hangok[i], "VOICE");
        }

        for (int i = 0; i < letterHangok.Length; i++)
        {
            mindenLetters[i] = sManager.addSound(letterHangok[i], "VOICE");
        }

        // Every brick starts hidden, and doGame shows only the current one.
        for (int i = 0; i < piramidPieces.Length; i++)
        {
            piramidPieces[i].SetActive(false);
            picOnPiramidPieces[i].SetActive(false);
        }

        // Both button sets share one handler; lastLvlButtons stay hidden until brick 11.
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].AddComponent<MouseEventSystem>().MouseEvent += playNameOrCheck;
            lastLvlButtons[i].AddComponent<MouseEventSystem>().MouseEvent += playNameOrCheck;
            lastLvlButtons[i].SetActive(false);
        }

        // One letter value for each of the four levels that piramidLevelCounter steps through.
        for (int i = 0; i < 4; i++)
        {
            letterFrNr = letterRand.getRandom(false);
            letterFrames.Add(letterFrNr);
        }

        checkBtn.AddComponent<MouseEventSystem>().MouseEvent += check;

        doGame();
    }

    /// <summary>
    /// Újraolvasó gombjára eső kattintásnak háttérbe zajló eseményének implementációja
    /// </summary>
    private void soundReplay(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown)
        {
            if (canClick)
            {
                if (curSound != null)
                {
                    curSound.Stop();
                }
                // For example, letter value 4 plays mindenLetters[3].
                curSound = sManager.Play(mindenLetters[letterFrames[piramidLevelCounter] - 1]);
            }
        }
    }

    /// <summary>
    /// canClickOnCheck is cleared on entry, so after a wrong answer the player must select and hear
    /// a button again before checking.
    /// </summary>
    private void check(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown)
        {
            if (canClickOnCheck)
            {
                canClickOnCheck = false;
                int btnNr = 0;
                // On brick 11 the visible buttons are lastLvlButtons, so the index is looked up
                // there.
                if (brickCounter == 11)
                {
                    btnNr = System.Array.IndexOf(lastLvlButtons, curSelected);
                }
                else
                {
                    btnNr = System.Array.IndexOf(buttons, curSelected);
                }
                Debug.Log(picOnButtons[btnNr].GetComponent<ObjectSequence>().CurrentChildIndex);
                if (picOnButtons[btnNr].GetComponent<ObjectSequence>().CurrentChildIndex == corrPicFrNr)
                {
                    // Stops the blink1 and blink2 repeats and any pending katt, so the placed
                    // brick stays visible.
                    CancelInvoke();
                    // No button answers until doGame sets up the next brick.
                    canClick = false;
                    Debug.Log("ok");
                    sManager.Play(goodFXClip);
                    piramidPieces[brickCounter].SetActive(true);
                    // Turning off the grayscale effect marks the brick as built.
                    piramidPieces[brickCounter].GetComponent<_2dxFX_GrayScale>().enabled = false;
                    picOnPiramidPieces[brickCounter].SetActive(true);
                    picOnPiramidPieces[brickCounter].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)corrPicFrNr;

                    Instantiate(effect).transform.position = picOnPiramidPieces[brickCounter].transform.position;
                    // The 1.5 s delay lets the effect and the sound play before the scene changes.
                    Invoke("reloadGame", 1.5f);
                }
                else
                {
                    // When the returned value reaches 0, the game ends through die(0) and no bad
                    // sound plays.
                    if(lifeHUD.decreaseLifes() == 0)
                    {
                        Debug.Log("end game bad!");
                        die(0);
                        return;
                    }
                    Debug.Log("bad click");
                    sManager.Play(badFXClip);
                }
            }
        } 
    }

    /// <summary>
    /// Clears the highlight on every button in both sets, highlights the pressed one, and plays the
    /// clip whose index is its picture frame; a button showing frame 40 plays minden[40]. katt is
    /// invoked after the clip's length, so check stays off until the name has played.
    /// </summary>
    private void playNameOrCheck(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown)
        {
            if (canClick)
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    buttons[i].GetComponent<_2dxFX_ColorRGB>().enabled = false;
                }

                for (int i = 0; i < lastLvlButtons.Length; i++)
                {
                    lastLvlButtons[i].GetComponent<_2dxFX_ColorRGB>().enabled = false;
                }

                target.GetComponent<_2dxFX_ColorRGB>().enabled = true;
                curSelected = target.gameObject;

                int btnNr = 0;
                if (brickCounter == 11)
                {
                    btnNr = System.Array.IndexOf(lastLvlButtons, curSelected);
                }
                else
                {
                    btnNr = System.Array.IndexOf(buttons, curSelected);
                }
                soundNr = (int)picOnButtons[btnNr].GetComponent<ObjectSequence>().CurrentChildIndex;
                if (curSound != null)
                {
                    curSound.Stop();
                }
                curSound = sManager.Play(minden[soundNr]);
                Invoke("katt", curSound.Sound.Length);
            }
        }
    }

    private void katt()
    {
        canClickOnCheck = true;
    }

    /// <summary>
    /// For example, after the fifth correct answer brickCounter goes from 4 to 5 and
    /// piramidLevelCounter from 0 to 1, so doGame uses the second letter value.
    /// </summary>
    private void reloadGame()
    {
        brickCounter++;

        if(brickCounter == 5 || brickCounter == 9 || brickCounter == 11)
        {
            piramidLevelCounter++;
        }

        // Index 11 was the last brick, so reaching 12 ends the game with die(1).
        if (brickCounter == 12)
        {
            Debug.Log("END GAME GOOD!!!");
            canClick = false;
            canClickOnCheck = false;
            die(1);
        }
        else
        {

            // Both fades start now. The first reaches full white in 0.6 s and then calls doGame,
            // so the buttons change behind the white; the second waits 0.6 s and fades back to
            // clear.
            white.gameObject.SetActive(true);
            white.DOFade(1, 0.6f).OnComplete(doGame);
            white.DOFade(0, 0.6f).SetDelay(0.6f);
        }
    }

    private void doGame()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<_2dxFX_ColorRGB>().enabled = false;
        }

        if(brickCounter == 11)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].SetActive(false);
                lastLvlButtons[i].SetActive(true);
            }

            for (int i = 0; i < lastLvlButtons.Length; i++)
            {
                lastLvlButtons[i].GetComponent<_2dxFX_ColorRGB>().enabled = false;
            }
        }

        badNr = new List<int>();
        int nr = 0;
        // Its result is compared with 0 to choose, for each distractor, which of the two ranges
        // below the distractor comes from.
        Randomizer randomizerForRandomRand = new Randomizer(0, 1, false);
        Debug.Log(letterFrames[piramidLevelCounter]);
        // Each letter value owns a block of frames for the correct picture, and its distractor
        // ranges cover the rest of 0–73 around that block. For value 5, the correct frame comes
        // from picRand5 (21, 27) and the distractors from 0–20 or 28–73. Values 1 and 4 own the
        // ends of the range, so one distractor randomizer covers the rest for them.
        if (letterFrames[piramidLevelCounter] == 1)
        {
            corrPicFrNr = picRand1.getRandom(false);

            Randomizer randomizer = new Randomizer(7, 73, false);
            for (int i = 0; i < 5; i++)
            {
                nr = randomizer.getRandom(false);
                badNr.Add(nr);
            }
        } 
        else if (letterFrames[piramidLevelCounter] == 2)
        {
            corrPicFrNr = picRand2.getRandom(false);

            Randomizer randomizer = new Randomizer(0, 6, false);
            Randomizer randomizer2 = new Randomizer(14, 73, false);

            for (int i = 0; i < 5; i++)
            {
                if (randomizerForRandomRand.getRandom(true) == 0)
                {
                    nr = randomizer.getRandom(false);
                }
                else
                {
                    nr = randomizer2.getRandom(false);
                }
                badNr.Add(nr);
            }
        }

        else if (letterFrames[piramidLevelCounter] == 3)
        {
            corrPicFrNr = picRand3.getRandom(false);

            Randomizer randomizer = new Randomizer(44, 73, false);
            Randomizer randomizer2 = new Randomizer(0, 35, false);

            for (int i = 0; i < 5; i++)
            {
                if (randomizerForRandomRand.getRandom(true) == 0)
                {
                    nr = randomizer.getRandom(false);
                }
                else
                {
                    nr = randomizer2.getRandom(false);
                }
                badNr.Add(nr);
            }
        }

        else if (letterFrames[piramidLevelCounter] == 4)
        {
            corrPicFrNr = picRand4.getRandom(false);

            Randomizer randomizer = new Randomizer(0, 66, false);

            for (int i = 0; i < 5; i++)
            {
                nr = randomizer.getRandom(false);
                badNr.Add(nr);
            }
        }

        else if (letterFrames[piramidLevelCounter] == 5)
        {
            corrPicFrNr = picRand5.getRandom(false);

            Randomizer randomizer = new Randomizer(0, 20, false);
            Randomizer randomizer2 = new Randomizer(28, 73, false);

            for (int i = 0; i < 5; i++)
            {
                if (randomizerForRandomRand.getRandom(true) == 0)
                {
                    nr = randomizer.getRandom(false);
                }
                else
                {
                    nr = randomizer2.getRandom(false);
                }
                badNr.Add(nr);
            }
        }

        else if (letterFrames[piramidLevelCounter] == 6)
        {
            corrPicFrNr = picRand6.getRandom(false);

            Randomizer randomizer = new Randomizer(0, 13, false);
            Randomizer randomizer2 = new Randomizer(21, 73, false);

            for (int i = 0; i < 5; i++)
            {
                if (randomizerForRandomRand.getRandom(true) == 0)
                {
                    nr = randomizer.getRandom(false);
                }
                else
                {
                    nr = randomizer2.getRandom(false);
                }
                badNr.Add(nr);
            }
        }

        else if (letterFrames[piramidLevelCounter] == 7)
        {
            corrPicFrNr = picRand7.getRandom(false);

            Randomizer randomizer = new Randomizer(0, 27, false);
            Randomizer randomizer2 = new Randomizer(36, 73, false);

            for (int i = 0; i < 5; i++)
            {
                if (randomizerForRandomRand.getRandom(true) == 0)
                {
                    nr = randomizer.getRandom(false);
                }
                else
                {
                    nr = randomizer2.getRandom(false);
                }
                badNr.Add(nr);
            }
        }

        else if (letterFrames[piramidLevelCounter] == 8)
        {
            corrPicFrNr = picRand8.getRandom(false);

            Randomizer randomizer = new Randomizer(0, 50, false);
            Randomizer randomizer2 = new Randomizer(59, 73, false);

            for (int i = 0; i < 5; i++)
            {
                if (randomizerForRandomRand.getRandom(true) == 0)
                {
                    nr = randomizer.getRandom(false);
                }
                else
                {
                    nr = randomizer2.getRandom(false);
                }
                badNr.Add(nr);
            }
        }

        else if (letterFrames[piramidLevelCounter] == 9)
        {
            corrPicFrNr = picRand9.getRandom(false);

            Randomizer randomizer = new Randomizer(0, 58, false);
            Randomizer randomizer2 = new Randomizer(67, 73, false);

            for (int i = 0; i < 5; i++)
            {
                if (randomizerForRandomRand.getRandom(true) == 0)
                {
                    nr = randomizer.getRandom(false);
                }
                else
                {
                    nr = randomizer2.getRandom(false);
                }
                badNr.Add(nr);
            }
        }

        else if (letterFrames[piramidLevelCounter] == 10)
        {
            corrPicFrNr = picRand10.getRandom(false);

            Randomizer randomizer = new Randomizer(0, 43, false);
            Randomizer randomizer2 = new Randomizer(51, 73, false);

            for (int i = 0; i < 5; i++)
            {
                if (randomizerForRandomRand.getRandom(true) == 0)
                {
                    nr = randomizer.getRandom(false);
                }
                else
                {
                    nr = randomizer2.getRandom(false);
                }
                badNr.Add(nr);
            }
        }

        // All four markers are set each time, including those for levels not yet reached.
        for (int i = 0; i < sideLetters.Length; i++)
        {
            sideLetters[i].gameObject.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)letterFrames[i]-1;
        }


        // The shuffle runs before the frames are written, so slot 0, which gets the correct frame,
        // sits at a shuffled position.
        ArrayUtils.randomize(ref buttons);
        ArrayUtils.randomizeSameOrder(ref picOnButtons);
        ArrayUtils.randomizeSameOrder(ref lastLvlButtons);

        picOnButtons[0].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)corrPicFrNr;

        // Slots 1–5 take badNr[0] through badNr[4], which fills all six buttons.
        for (int i = 1; i < picOnButtons.Length; i++)
        {
            picOnButtons[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)badNr[i-1];
        }

        piramidPieces[brickCounter].SetActive(true);
        canClick = true;
        // This clip is not stored in curSound, so a button press does not stop it.
        sManager.Play(mindenLetters[letterFrames[piramidLevelCounter] - 1]);
        // blink1 runs at once and then every 0.8 s, until check calls CancelInvoke.
        InvokeRepeating("blink1", 0f, 0.8f);
    }

    /// <summary>
    /// Hides the current brick and registers blink2, which shows the brick again 0.4 s later and
    /// then every 8 s, so the unplaced brick flashes.
    /// </summary>
    private void blink1()
    {
        piramidPieces[brickCounter].SetActive(false);
        InvokeRepeating("blink2", 0.4f, 8f);
    }

    private void blink2()
    {
        piramidPieces[brickCounter].SetActive(true);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
