/*
 * Runs a three-level pair-matching game with 4, 6 and 8 cards. Each level draws unused even ids
 * from frNumbers, adds each one's odd partner, and shuffles them onto the front cards. Clicking a
 * back hides it, plays the card's sound and records its front. After two flips clicks lock and
 * check compares the pair, flipping mismatches back. Matching every pair fades in the next level,
 * and finishing the third calls die(1).
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using UnityEngine.UI;
using TMPro;
using EduUtils.Common;
using DG.Tweening;
using EduUtils.Sound;

public class MemoryGame : MainGameScript{

    public GameObject[] lvls = new GameObject[3];

    public Animator animator;
    public SpriteRenderer white;

    public bool canClick = true;

    public GameObject[] lvl1Back = new GameObject[4];
    public GameObject[] lvl1Front = new GameObject[4];
    

    public GameObject[] lvl2Back = new GameObject[6];
    public GameObject[] lvl2Front = new GameObject[6];
    

    public GameObject[] lvl3Back = new GameObject[8];
    public GameObject[] lvl3Front = new GameObject[8];
    

    public GameObject effect;
    

    private int counter;


    //0,2,4,6,8,10,12,14,16,18  , 20,22,24,26,28,30,32,34,36,38
    private List<int> frNumbers = new List<int>() {0,2,4,6,8,10,12,14,16,18,20,22,24,26,28,30,32,34,36,38 };

    //id-k amiket ki kell rakni
    private List<int> curFrs;

    /// <summary>
    /// Counts backs revealed since the last check; check runs at two and resets it.
    /// </summary>
    private int flipCount;

    /// <summary>
    /// Front cards of the current one or two flips in click order; check reads entries 0 and 1.
    /// </summary>
    private List<GameObject> curPictures;

    /// <summary>
    /// Pairs matched in the current level, compared against 2, 3 or 4 to end it.
    /// </summary>
    private int completedPairsCount;

    public AudioClip bg;
    private SoundManager sManager;

    private SoundClip goodFXClip;

    public AudioClip goodFX;

    /// <summary>
    /// Indexed by a front card's child index, so it needs an entry for every id from 0 to 39.
    /// </summary>
    public AudioClip [] hangok = new AudioClip[40];

    private SoundClip bgClip;
    private SoundClip [] minden = new SoundClip[40];

    private int rounds;

    private AudibleSound curSound;

    private int soundNr;

    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();


        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");

        sManager.getLayerByName("BACKGROUND").Volume *= 0.126f;

		sManager.Play(bgClip).loop = true;


        for (var i = 0; i < hangok.Length; i++)
        {
            minden[i] = sManager.addSound(hangok[i], "VOICE");
        }

        for(var i = 0; i < 4; i++)
        {
            lvl1Back[i].AddComponent<MouseEventSystem>().MouseEvent += flip;
        }

        for (var i = 0; i < 6; i++)
        {
            lvl2Back[i].AddComponent<MouseEventSystem>().MouseEvent += flip;
        }

        for (var i = 0; i < 8; i++)
        {
            lvl3Back[i].AddComponent<MouseEventSystem>().MouseEvent += flip;
        }

        doGame();
    }
 
    private void doGame() {
        curFrs = new List<int>();
        curPictures = new List<GameObject>();

        for(var i = 0; i < lvls.Length; i++)
        {
            lvls[i].SetActive(false);
        }
        lvls[counter].SetActive(true);

        // Shuffling and then taking the first 2, 3 or 4 entries picks random pair ids for this
        // level.
        ArrayUtils.randomizeList(ref frNumbers);

        if (counter == 0)
        {
            for(var i = 0; i < 4; i++)
            {
                lvl1Back[i].SetActive(true);
            }

            for (var i = 0; i < 2; i++)
            {
                curFrs.Add(frNumbers[i]);
            }

            
            
        }

        else if (counter == 1)
        {
            for (var i = 0; i < 6; i++)
            {
                lvl2Back[i].SetActive(true);
            }

            for (var i = 0; i < 3; i++)
            {
                curFrs.Add(frNumbers[i]);
            }
        }

        else
        {
            for (var i = 0; i < 8; i++)
            {
                lvl3Back[i].SetActive(true);
            }

            for (var i = 0; i < 4; i++)
            {
                curFrs.Add(frNumbers[i]);
            }
        }

        // Drawn ids leave frNumbers, so a later level never repeats an earlier pair; its 20 ids
        // cover the 9 pairs of all three levels.
        for(var i = 0; i < curFrs.Count; i++)
        {
            if (frNumbers.Contains(curFrs[i]))
            {
                frNumbers.Remove(curFrs[i]);
            }
        }

        List<int> hoz = new List<int>();

        // Each even id gets its odd partner: drawing 6 and 14 yields 6, 14, 7, 15 before the
        // shuffle.
        for(var i = 0; i < curFrs.Count; i++)
        {
            int nr = curFrs[i] + 1;
            hoz.Add(nr);
        }

        for(var i = 0; i < hoz.Count; i++)
        {
            curFrs.Add(hoz[i]);
        }

        ArrayUtils.randomizeList(ref curFrs);

        // The list length equals the level's card count, so each front card gets exactly one id.
        if (counter == 0)
        {
            for (var i = 0; i < lvl1Front.Length; i++)
            {
                lvl1Front[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)curFrs[i];
            }
        }

        else if (counter == 1)
        {
            for (var i = 0; i < lvl2Front.Length; i++)
            {
                lvl2Front[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)curFrs[i];
            }
        }

        else
        {
            for (var i = 0; i < lvl3Front.Length; i++)
            {
                lvl3Front[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)curFrs[i];
            }
        }
    }

    private void flip(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.DOWN && canClick)
        {
            int index = 0;


            if (counter == 0)
            {
                // Backs and fronts share positions across the paired arrays, so the clicked back's
                // index names its front card.
                index = System.Array.IndexOf(lvl1Back, target); //melyikesen kattintott
                curPictures.Add(lvl1Front[index]);
                soundNr = (int)lvl1Front[index].GetComponent<ObjectSequence>().CurrentChildIndex;
            }

            else if (counter == 1)
            {
                index = System.Array.IndexOf(lvl2Back, target);
                curPictures.Add(lvl2Front[index]);
                soundNr = (int)lvl2Front[index].GetComponent<ObjectSequence>().CurrentChildIndex;
            }

            else
            {
                index = System.Array.IndexOf(lvl3Back, target);
                curPictures.Add(lvl3Front[index]);
                soundNr = (int)lvl3Front[index].GetComponent<ObjectSequence>().CurrentChildIndex;
            }

            if(curSound != null)
            {
                curSound.Stop();
            }
            curSound = sManager.Play(minden[soundNr]);

            // Hiding the back stops further clicks on this card until flipBack shows it again.
            target.SetActive(false);
            flipCount++;

            if(flipCount == 2)
            {
                Debug.Log("check");
                canClick = false;
                // Locking here keeps a third card from being flipped during the half-second before
                // check.
                Invoke("check", 0.5f);
            }
        }
    }

    private void check()
    {
        // After this reset the cards match when the first is even and the second one higher, or
        // the first is odd and the second one lower: 6 with 7 and 7 with 6 match, 7 with 8 does
        // not.
        flipCount = 0;

        //ha a szam paros, akkor annak a nagyobb byteos resz - ha paratlan, akkormeg egyet kell levonni

        if((curPictures[0].GetComponent<ObjectSequence>().CurrentChildIndex % 2 == 0 && curPictures[1].GetComponent<ObjectSequence>().CurrentChildIndex == curPictures[0].GetComponent<ObjectSequence>().CurrentChildIndex + 1 ) ||
            (((curPictures[0].GetComponent<ObjectSequence>().CurrentChildIndex % 2 != 0) && curPictures[1].GetComponent<ObjectSequence>().CurrentChildIndex == curPictures[0].GetComponent<ObjectSequence>().CurrentChildIndex - 1)))
        {
            Debug.Log("ok");

            sManager.Play(goodFXClip);

            for (int i = 0; i < curPictures.Count; i++)
            {
                GameObject clickEffect = Instantiate(effect);
                clickEffect.transform.position = curPictures[i].transform.position;
            }

            // Matched backs stay hidden; only the tracking list is cleared.
            curPictures = new List<GameObject>();

            completedPairsCount++;


            // The pairs needed equal the level's card count halved.
            if ((counter == 0 && completedPairsCount == 2) || (counter == 1 && completedPairsCount == 3) || (counter == 2 && completedPairsCount == 4))
            {
                Debug.Log("done level");
                animator.Play("good_nano");
                Invoke("reloadGame", 1.5f);
            }

            else
            {
                // Clicks reopen only while the level goes on; on completion they stay locked until
                // feherDone.
                canClick = true;
            }
        }

        else
        {
            Debug.Log("nem ok");
            // canClick stays false until flipBack, so the mismatched cards remain visible for this
            // delay.
            Invoke("flipBack", 0.5f);
        }

        
    }

    private void flipBack()
    {
        int index = 0;

        // Each mismatched front is mapped by position to its back, which is shown again.
        for(var i = 0; i < curPictures.Count; i++)
        {
            if (counter == 0)
            {
                index = System.Array.IndexOf(lvl1Front, curPictures[i]);
                lvl1Back[index].SetActive(true);
            }

            else if (counter == 1)
            {
                index = System.Array.IndexOf(lvl2Front, curPictures[i]);
                lvl2Back[index].SetActive(true);
            }

            else
            {
                index = System.Array.IndexOf(lvl3Front, curPictures[i]);
                lvl3Back[index].SetActive(true);
            }
        }
        canClick = true;
        curPictures = new List<GameObject>();
    }

    private void reloadGame()
    {
        rounds++;

        // rounds counts finished levels, so the third ends the game before counter steps past the
        // last level.
        if(rounds == 3)
        {
            Debug.Log("end game good");
            canClick = false;
            die(1);
            return;
        }

        counter += 1;


        completedPairsCount = 0;
        white.gameObject.SetActive(true);
        // doGame swaps the level while the overlay is opaque; the fade-out starts after 0.6 s and
        // feherDone reopens clicks when it ends.
        white.DOFade(1, 0.6f).OnComplete(doGame);
        white.DOFade(0, 0.6f).SetDelay(0.6f).OnComplete(feherDone);
    }

    private void feherDone()
    {
        white.gameObject.SetActive(false);
        canClick = true;
    }

    private void Update()
    {

    }
}
