/*
 * Runs a matching game: the player picks a stick, whose displayed frame index is the active color,
 * then clicks colored dots. A matching dot makes the stick tween onto it, crack it and return; a
 * wrong dot costs a life. Start registers sounds and stick handlers and fills allColors, then
 * doGame randomizes the stick frames and activates one of five color sets. Control then runs
 * through tween callbacks: checkColor, hitTheDot, back, backToPlace, then katt via Invoke.
 * canClickOnStick and canClickOnColor block input until katt clears them. After 12 hits die(1)
 * ends the game, and running out of lives calls die(0).
 */
using System.Collections.Generic;
using UnityEngine;

using EduUtils;
using EduUtils.Interface;

using EduUtils.Events;

using EduUtils.Sound;

using DG.Tweening;

using EduUtils.Visual;
using EduUtils.GameUtil;


public class IceCracker : MainGameScript
{
    //---cositele din scena
    public GameObject[] stick = new GameObject[5];
    public GameObject cracks;
    //--culori
    public GameObject[] colorSets = new GameObject[5];
    public GameObject[] set1Colors = new GameObject[12];
    public GameObject[] set2Colors = new GameObject[12];
    public GameObject[] set3Colors = new GameObject[12];
    public GameObject[] set4Colors = new GameObject[12];
    public GameObject[] set5Colors = new GameObject[12];

    /// <summary>
    /// Holds set1Colors to set5Colors in that order, so setNr indexes both colorSets and this list.
    /// </summary>
    List<GameObject[]> allColors = new List<GameObject[]>();

    Randomizer stickFrRand = new Randomizer(0, 4);

    bool canClickOnStick = true;
    /// <summary>
    /// Starts false, so dots ignore clicks until saveStickFr selects a stick.
    /// </summary>
    bool canClickOnColor;

    /// <summary>
    /// Holds the dots clicked wrongly for the current stick, so repeat clicks on them are ignored.
    /// Because saveStickFr clears it, a wrong dot costs at most one life per stick selection.
    /// </summary>
    List<GameObject> clickedAlready = new List<GameObject>();

    /// <summary>
    /// Counts successful hits; katt ends the game when it reaches 12, the size of each color set.
    /// </summary>
    public int counter = 0;
    

    //---culoare activa

    int curColor;

    int setNr;

    GameObject curStick;


    Vector3 initPos;

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip clickFX;
    public AudioClip crackFX;

    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip badFXClip;
    SoundClip clickFXClip;
    SoundClip crackFXClip;
    SoundClip bgClip;

    public LifeHUD lifeHUD;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");
        crackFXClip = sManager.addSound(crackFX, "SFX");

        // The background layer plays at 0.126 times its current volume.
        sManager.getLayerByName("BACKGROUND").Volume = sManager.getLayerByName("BACKGROUND").Volume * 0.126f;
        sManager.Play(bgClip).loop = true;
        

        for (int i = 0; i < stick.Length; i++)
        {
            stick[i].AddComponent<MouseEventSystem>().MouseEvent += saveStickFr;
        }

        allColors.Add(set1Colors);
        allColors.Add(set2Colors);
        allColors.Add(set3Colors);
        allColors.Add(set4Colors);
        allColors.Add(set5Colors);


        doGame();
    }


    void doGame()
    {
        for (int i = 0; i < stick.Length; i++)
        {
            uint frNr = (uint)stickFrRand.getRandom();

            // The frame index set here doubles as the stick's color, which saveStickFr later reads
            // into curColor.
            stick[i].GetComponent<ObjectSequence>().CurrentChildIndex = frNr;
           stick[i].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_Outline>().enabled = false;
        }

        Randomizer set = new Randomizer(0, 4);
        setNr = set.getRandom();

        colorSets[setNr].SetActive(true);

        Randomizer rand = new Randomizer(0, 4);
        // Only the chosen set's dots get a color and a click handler; the other four sets stay
        // untouched.
        for (int i = 0; i < allColors[setNr].Length; i++)
        {
            // With 12 dots the random rule is reset at i = 5 and i = 10, so it restarts for each
            // group of five dots.
            if(i%5 == 0 && i > 0)
            {
                Debug.Log("here");
                rand.randomRule.Reset();
            }
            int rdN = rand.getRandom();

            allColors[setNr][i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)rdN;
            allColors[setNr][i].AddComponent<MouseEventSystem>().MouseEvent += checkColor;
        }
    }

    void checkColor(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.Click && canClickOnColor == true && !clickedAlready.Contains(target))
        {
            // A dot matches when its frame index equals the curColor taken from the selected
            // stick.
            if ((int)target.GetComponent<ObjectSequence>().CurrentChildIndex == curColor)
            {
                Debug.Log("ok");
                sManager.Play(goodFXClip);
                canClickOnColor = false;
                canClickOnStick = false;
                // The stick tweens in 0.2 s to 1.5 units left of and 0.5 units above the dot, with
                // z forced to 0.
                curStick.transform.DOMove(new Vector3(target.transform.position.x - 1.5f, target.transform.position.y + 0.5f, 0), .2f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    hitTheDot(target);
                });
                
            }
            else
            {
                clickedAlready.Add(target);
                // A zero return from decreaseLifes ends the game; any other value only plays the
                // bad sound.
                if (lifeHUD.decreaseLifes() == 0)
                {
                    Debug.Log("end game bad!");
                    canClickOnColor = false;
                    canClickOnStick = false;
                    // DOKill stops any running tween on the stick before die(0) is called.
                    curStick.transform.DOKill();
                    die(0);
                }
                else
                {
                    Debug.Log("bad click");
                    sManager.Play(badFXClip);
                }
            }
        }
    }

    void hitTheDot(GameObject dot)
    {
        curStick.transform.DORotate(new Vector3(0, 0, -20), .1f).OnComplete(() =>
        {
            back(dot);
        });
        sManager.Play(crackFXClip);
    }

    void back(GameObject dot)
    {
        Randomizer rand = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(0, 6);
        int rdNr = rand.getRandom();

        // Each hit spawns a crack at the dot's position, showing a randomly chosen frame.
        GameObject cr = Instantiate(cracks);
        cr.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)rdNr;

        cr.transform.position = dot.transform.position;
        
        // The handler is removed and the dot hidden so it cannot be matched again and counted
        // twice.
        dot.GetComponent<MouseEventSystem>().MouseEvent -= checkColor;
        dot.SetActive(false);
        curStick.transform.DORotate(new Vector3(0, 0, 0), .1f).OnComplete(backToPlace);
    }


    void backToPlace()
    {
        curStick.transform.DOMove(initPos, 0.2f).SetEase(Ease.Linear);
        // Invoke looks katt up by its name string, so renaming that method silently stops the
        // round from finishing. The 0.5 s delay outlasts the 0.2 s return tween.
        Invoke("katt", 0.5f);
    }

    void katt()
    {
        counter++;
        if(counter == 12)
        {
            Debug.Log("END GAME GOOD!!!");
            canClickOnColor = false;
            canClickOnStick = false;
            curStick.transform.DOKill();
            die(1);
        }
        else
        {
            // curColor is kept, so the player can hit another dot of the same color without
            // picking the stick again.
            canClickOnColor = true;
            canClickOnStick = true;
        }
    }


    void saveStickFr(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.Click && canClickOnStick == true)
        {
            curColor = (int)target.GetComponent<ObjectSequence>().CurrentChildIndex;

            for (int i = 0; i < stick.Length; i++)
            {
               stick[i].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_Outline>().enabled = false;
            }

            sManager.Play(clickFXClip);
            initPos = target.transform.position;
            target.GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_Outline>().enabled = true;
            // A fresh list starts a new selection, so dots missed with the previous stick can be
            // tried again.
            clickedAlready = new List<GameObject>();
            canClickOnColor = true;
            curStick = target.gameObject;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
