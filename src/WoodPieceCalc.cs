/*
 * Runs an addition game: two terms are shown as wood pieces, and the player builds the total by
 * moving pieces from a pool of ten into a total row. doGame resets the pieces and picks the terms.
 * showThePiece and hideThePiece move pieces between the lists and keep counter and the total digit
 * in step, and check compares that digit with the sum. A correct total plays effects and grows the
 * sine bars while popUp reveals pieces one by one, then nextStep and reloadGame fade to the next
 * round. Four correct rounds win, and running out of lifes loses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Interface;
using DG.Tweening;
using EduUtils.Sound;


public class WoodPieceCalc : MainGameScript
{

    /// <summary>
    /// Sizes follow the value ranges: the first term is at most 9, the second 1 or 2, and the total
    /// at most 10.
    /// </summary>
    public GameObject[] firstTermWood = new GameObject[9];
    public GameObject[] secondTermWood = new GameObject[2];
    public GameObject[] totalTermWood = new GameObject[10];
    public GameObject[] allWoodPieces = new GameObject[10];
    public GameObject[] sine = new GameObject[2];
    public GameObject[] sineWood = new GameObject[10];
    public GameObject effectBig;
    public GameObject effectSmall;
    public GameObject checkBtn;

    public GameObject firstTerm;
    public GameObject secondTerm;
    public GameObject totalTerm;

    public SpriteRenderer white;
    public GameObject effectReference;

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip clickFX;

    public LifeHUD lifeHUD;

    /// <summary>
    /// canClick gates check and is set by any piece move; canClickOnWood gates piece moves and
    /// stays off from a correct answer until the fade finishes.
    /// </summary>
    private bool canClick = false;
    private bool canClickOnWood = true;
    private Randomizer firstTermRand;

    private int firstTermNr;
    private int total;
    /// <summary>
    /// Pieces currently in the total row; the total digit shows sequence index counter - 1, which
    /// is the value counter.
    /// </summary>
    private int counter = 0;
    /// <summary>
    /// Index of the next sineWood piece popUp reveals.
    /// </summary>
    private int woodCounter = 0;
    private int rounds;

    private List<GameObject> activeBigWood = new List<GameObject>();
    private List<GameObject> activeSmallWood = new List<GameObject>();

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip clickFXClip;
    private SoundClip bgClip;

    void Start()
    {

        SoundManager.reset();
        sManager = SoundManager.getInstance();

        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        sManager.getLayerByName("BACKGROUND").Volume *= 0.126f;
        sManager.Play(bgClip).loop = true;

        for (int i = 0; i < 10; i++)
        {
            allWoodPieces[i].AddComponent<MouseEventSystem>().MouseEvent += this.showThePiece;
            totalTermWood[i].AddComponent<MouseEventSystem>().MouseEvent += this.hideThePiece;
        }

        // The bounds are 1 and 4 for difficulty 0 and 3 and 9 otherwise; the top bound matches the
        // checks in doGame.
        if (DificultyLevel.SelectedDifficulty == 0)
        {
            firstTermRand = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(1, 4, false);
        }
        else
        {
            firstTermRand = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(3, 9, false);
        }

        checkBtn.AddComponent<MouseEventSystem>().MouseEvent += this.check;
        doGame();

    }

    private void doGame()
    {
        activeBigWood = new List<GameObject>();
        activeSmallWood = new List<GameObject>();
        // Returns all ten pieces to the pool and hides every total, sine and term piece, so each
        // round starts with an empty total row.
        for (int j = 0; j < 10; j++)
        {
            allWoodPieces[j].SetActive(true);
            activeBigWood.Add(allWoodPieces[j]);
            totalTermWood[j].SetActive(false);
            sineWood[j].SetActive(false);
            if (j < 9)
            {
                firstTermWood[j].SetActive(false);
            }
        }

        for (int j = 0; j < 2; j++)
        {
            // Collapses the bars to unit width; check grows them later.
            sine[j].transform.localScale = new Vector3(1, 1, 0);
            sine[j].SetActive(false);
            secondTermWood[j].SetActive(false);

        }

        totalTerm.SetActive(false);





        firstTermNr = firstTermRand.getRandom();

        // Sequences are 0-based, so a first term of 3 shows child 2.
        firstTerm.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)firstTermNr - 1;


        for (int j = 0; j < firstTermNr; j++)
        {
            firstTermWood[j].SetActive(true);

        }

        Randomizer offsetValueRand = new Randomizer(1, 2);


        int value = 0;

        if (DificultyLevel.SelectedDifficulty == 0)
        {
            // At the top first term the second term is forced to 1, which keeps the sum at most 5
            // on difficulty 0 and at most 10 otherwise, matching the ten pieces; for example, 9 +
            // 1 = 10.
            if (firstTermNr == 4)
            {
                value = 1;
            }
            else
            {
                value = offsetValueRand.getRandom(true);
            }
        }
        else
        {
            if (firstTermNr == 9)
            {
                value = 1;
            }
            else
            {
                value = offsetValueRand.getRandom(true);
            }
        }



        secondTerm.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)value - 1;
        for (int i = 0; i < value; i++)
        {

            secondTermWood[i].SetActive(true);

        }

        total = firstTermNr + value;

        Debug.Log(firstTermNr + " + " + value + " = " + total);





    }

    void check(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {
            // Only one check per change: a piece move re-enables it, so a wrong answer can't be
            // resubmitted without moving a piece.
            canClick = false;


            // The child index is the sum minus one; for 4 + 2 = 6 the player must have moved six
            // pieces, giving index 5.
            if (totalTerm.GetComponent<ObjectSequence>().CurrentChildIndex == total - 1)
            {
                Debug.Log("ok");
                sManager.Play(goodFXClip);
               GameObject curShine = GameObject.Instantiate(effectSmall);
                curShine.transform.position = totalTerm.transform.position;

                GameObject effect = GameObject.Instantiate(effectBig);
                effect.transform.position = effectReference.transform.position;

                canClickOnWood = false;

                for (int j = 0; j < 2; j++)
                {

                    sine[j].SetActive(true);
                }

                for (int k = 0; k < total; k++)
                {

                    // Reveals are spaced 0.1 s apart, the same total * 0.1 s the bars take to
                    // grow; with a total of 6 the pops fall at 0 to 0.5 s and the bars finish at
                    // 0.6 s.
                    Invoke("popUp", 0.1f * k);

                }


                sine[0].transform.DOScale(new Vector3(3.15f * total, 1, 0), 0.1f * total)
                    .SetEase(Ease.Linear);

                // Only the second bar's completion starts nextStep, so the round advances once.
                sine[1].transform.DOScale(new Vector3(3.15f * total, 1, 0), 0.1f * total)
                    .SetEase(Ease.Linear)
                    .OnComplete(nextStep);
            }
            else
            {

                if (lifeHUD.decreaseLifes() == 0)
                {
                    Debug.Log("end game bad!");
                    // Stops every sound before the loss.
                    sManager.StopAll();
                    die(0);
                } else
                {
                    Debug.Log("bad click");
                    sManager.Play(badFXClip);
                }
               
            }

        }

    }

    void nextStep()
    {

        Invoke("reloadGame", 2);

    }

    private void reloadGame()
    {
        rounds++;
        // Four correct rounds end the game as a win.
        if (rounds == 4)
        {
            Debug.Log("end game good");
            canClick = false;
            canClickOnWood = false;
            die(1);

        }
        else
        {
            // Reset here with the board because doGame does not touch these counters.
            woodCounter = 0;
            counter = 0;


            white.gameObject.SetActive(true);
            // Fades to white over 0.6 s and rebuilds the round under it; the second fade waits out
            // the first through its delay, clears the screen, and then feherDone re-enables piece
            // clicks.
            white.DOFade(1, 0.6f)

                .OnComplete(doGame);

            white.DOFade(0, 0.6f).SetDelay(0.6f)
                .OnComplete(feherDone);

        }



    }

    void feherDone()
    {
        white.gameObject.SetActive(false);
        canClickOnWood = true;
    }

    void popUp()
    {

        // Each call reveals the next piece, in scheduling order.
        sineWood[woodCounter].SetActive(true);
        woodCounter++;
    }


    void showThePiece(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClickOnWood)
        {
            // Any move allows a new check, even after a wrong one.
            canClick = true;
            sManager.Play(clickFXClip);
            activeBigWood.Remove(target);
            target.SetActive(false);



            // allWoodPieces and totalTermWood are paired by index, so the small piece in the same
            // slot appears.
            int index = System.Array.IndexOf(allWoodPieces, target);
            activeSmallWood.Add(totalTermWood[index]);
            activeSmallWood[activeSmallWood.Count - 1].SetActive(true);
            totalTerm.SetActive(true);
            // The digit is set before counter increments; the first piece sets index 0, showing 1,
            // and counter becomes 1.
            totalTerm.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)counter;

            counter++;
        }


    }

    void hideThePiece(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClickOnWood)
        {
            canClick = true;
            sManager.Play(clickFXClip);
            activeSmallWood.Remove(target);
            target.SetActive(false);

            int index = System.Array.IndexOf(totalTermWood, target);
            activeBigWood.Add(allWoodPieces[index]);
            activeBigWood[activeBigWood.Count - 1].SetActive(true);
            counter--;
            // With no pieces left, the digit is hidden rather than given index -1.
            if (counter > 0)
            {
                totalTerm.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)counter - 1;
            }
            else
            {
                totalTerm.SetActive(false);
            }



        }



    }

    // Update is called once per frame
    void Update()
    {

    }
}
