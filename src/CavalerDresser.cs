/*
 * Runs a timed picking round over 28 scrolling buttons. A spoken question asks for the red or the
 * blue outfit. Each button shows one of 28 pieces; an odd piece index counts as red and an even
 * one as blue. Start registers the sounds and click handlers and hides every big and small piece,
 * then doGame shuffles the buttons and plays the question. Only when that clip ends does katt open
 * clicks and start the clock and the rival's timer. The player wins on the fourteenth right piece,
 * and loses when lives run out or the rival's fourteen pieces appear first.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CavalerDresser : MainGameScript
{
    /// <summary>
    /// The piece a button shows is its ObjectSequence child index, and that same number indexes
    /// bigCavalerDress, so a right click on a button showing piece n turns on bigCavalerDress[n].
    /// </summary>
    public GameObject[] dressButtons = new GameObject[28];
    public GameObject[] bigCavalerDress = new GameObject[28];
    /// <summary>
    /// Pieces of the rival's small figure, turned on one by one by dressTheSmall; there are 14 per
    /// colour, the same as the number of pieces of one colour among the 28.
    /// </summary>
    public GameObject[] smallRed = new GameObject[14];
    public GameObject[] smallBlue = new GameObject[14];

    /// <summary>
    /// Each of the 28 buttons gets a random piece from 0-27, none twice, so each colour has
    /// fourteen buttons and only their places change from round to round.
    /// </summary>
    private Randomizer frRand = new Randomizer(0, 27);
    /// <summary>
    /// 0 asks for red (odd piece indices) and 1 for blue (even ones); the same result picks the
    /// question clip in minden.
    /// </summary>
    private Randomizer redOrBlueRand = new Randomizer(0, 1);
    public GameObject effect;
    public GameObject replayHang;
    public GameObject arrowUp;
    public GameObject arrowDown;
    public GameObject sparklePosition;
    /// <summary>
    /// Counts right pieces; reloadGame ends the round well once it passes 13, that is on the 14th.
    /// </summary>
    public int correctAnsNr;
    /// <summary>
    /// Gates every click handler: false until the question clip has played, during each 0.2 s
    /// scroll, and after either end.
    /// </summary>
    private bool canClick;
    private int redOrBlue;
    /// <summary>
    /// Index of the next small piece to show; reaching 14 ends the round badly.
    /// </summary>
    private int smallCounter = 0;
    /// <summary>
    /// Holds every button clicked this round, right or wrong, so no button can score twice or cost
    /// a second life.
    /// </summary>
    private List<GameObject> clickedAlready = new List<GameObject>();
    public GameObject clock;

    //sound related
    public AudioClip[] hangok = new AudioClip[2];
    //effect sounds

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip clickFX;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip clickFXClip;
    private SoundClip bgClip;

    /// <summary>
    /// Filled from hangok in the same order: index 0 is the red question and 1 the blue one,
    /// matching soundNr.
    /// </summary>
    private SoundClip[] minden = new SoundClip[2];
    /// <summary>
    /// Holds the last replayed question so that a new replay can stop it before starting again.
    /// </summary>
    private AudibleSound curSound;
    private int soundNr;
    public LifeHUD lifeHUD;
    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        // Scales the background layer's volume by 0.126; the voice and effect layers keep their
        // volume.
        sManager.getLayerByName("BACKGROUND").Volume *= 0.126f;

        sManager.Play(bgClip).loop = true;

        for (int i = 0; i < hangok.Length; i++)
        {
            minden[i] = sManager.addSound(hangok[i], "VOICE");
        }

        // The up arrow is wired to goDown and the down arrow to goUp; each handler checks its own
        // end button, so this pairing decides which arrow scrolls which way.
        arrowUp.AddComponent<MouseEventSystem>().MouseEvent += goDown;
        arrowDown.AddComponent<MouseEventSystem>().MouseEvent += goUp;
        replayHang.AddComponent<MouseEventSystem>().MouseEvent += replaySound;
        for (int i = 0; i < dressButtons.Length; i++)
        {
            dressButtons[i].AddComponent<MouseEventSystem>().MouseEvent += checkTheDress;
        }
        for (int i = 0; i < bigCavalerDress.Length; i++)
        {
            bigCavalerDress[i].SetActive(false);
        }
        // Hides all 14 pieces of both small figures; dressTheSmall turns them on again one at a
        // time.
        for (int i = 0; i < 14; i++)
        {
            smallRed[i].SetActive(false);
            smallBlue[i].SetActive(false);
        }
        //set clock position
        clock.transform.rotation = new Quaternion(0f,0f, 0f, 0);
        doGame();
    }

    private void replaySound(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick == true)
        {
            Debug.Log("reloadSound");
            // Null before the first replay; stopping the previous replay keeps two copies of the
            // question from sounding at once.
            if (curSound != null)
            {
                curSound.Stop();
            }

            curSound = sManager.Play(minden[soundNr]);
        }
    }

    private void doGame()
    {
        for (int i = 0; i < dressButtons.Length; i++)
        {
            int result = frRand.getRandom();
            dressButtons[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)result;
        }

        // Clears the blur on whatever piece each button now shows; a right click turns it on again
        // to mark that piece as taken.
        for (int i = 0; i < dressButtons.Length; i++)
        {
            dressButtons[i].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_Blur>().enabled = false;
        }

        redOrBlue = redOrBlueRand.getRandom();

        if (redOrBlue == 0)
        {
            Debug.Log("red");
            //play the red question sound
            soundNr = 0;
        }
        else
        {
            Debug.Log("blue");
            //play the blue question sound
            soundNr = 1;
        }

        playQSound();
    }

    private void playQSound()
    {
        // katt is scheduled after the question clip's own length, so clicks, the clock and the
        // rival timer start only once the question has played.
        Invoke("katt", sManager.Play(minden[soundNr]).Sound.Length);
    }

    private void katt()
    {
        canClick = true;
        // The clock turns almost fully in 56 s, the same time the rival takes for 14 pieces at one
        // per 4 s, so the hand nears its end as the rival finishes.
        clock.transform.DORotate(new Vector3(0f, 0f, -359f), 56f,RotateMode.FastBeyond360).SetEase(Ease.Linear);
        // The first small piece appears 4 s after clicks open, then one every 4 s; dressTheSmall
        // cancels this after the 14th.
        InvokeRepeating("dressTheSmall", 4f, 4f);

    }

    private void checkTheDress(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick == true && !clickedAlready.Contains(target))
        {
            clickedAlready.Add(target);
            if (redOrBlue == 0)
            {
                // Red is asked, so odd indices are right. For example, piece 7 gives 7 % 2 = 1,
                // which turns on bigCavalerDress[7], while piece 8 costs a life.
                if (target.GetComponent<ObjectSequence>().CurrentChildIndex % 2 != 0)
                {
                    Debug.Log("ok");
                    sManager.Play(goodFXClip);
                    bigCavalerDress[target.GetComponent<ObjectSequence>().CurrentChildIndex].SetActive(true);
                    target.GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_Blur>().enabled = true;
                    reloadGame();
                }
                else
                {
                    // decreaseLifes returns the lives left; at 0 every sound stops and the round
                    // ends as BAD.
                    if(lifeHUD.decreaseLifes() == 0)
                    {
                        Debug.Log("end game bad!");
                        sManager.StopAll();
                        die(classes.Score_Type.BAD);
                    }
                    else
                    {
                        Debug.Log("bad click");
                        sManager.Play(badFXClip);
                    }
                    
                }
            }
            else
            {
                // Blue is asked, so even indices, piece 0 included, are right.
                if (target.GetComponent<ObjectSequence>().CurrentChildIndex % 2 == 0)
                {
                    Debug.Log("ok");
                    sManager.Play(goodFXClip);
                    bigCavalerDress[target.GetComponent<ObjectSequence>().CurrentChildIndex].SetActive(true);
                    target.GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_Blur>().enabled = true;
                    reloadGame();
                }
                else
                {
                    if (lifeHUD.decreaseLifes() == 0)
                    {
                        Debug.Log("end game bad!");
                        sManager.StopAll();
                        die(classes.Score_Type.BAD);
                    }
                    else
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
        correctAnsNr++;
        // Fourteen pieces of each colour exist, so reaching 14 means all have been found.
        // CancelInvoke stops the rival timer before goodEnd runs 1.5 s later, so the rival cannot
        // end the round badly in between.
        if(correctAnsNr > 13)
        {
            Debug.Log("END GAME GOOD");
            //effekt
            GameObject curEffect = Instantiate(effect);
            curEffect.transform.position = sparklePosition.transform.position;
            canClick = false;
            CancelInvoke();
            Invoke("goodEnd", 1.5f);
        }
    }
    private void goodEnd()
    {
        sManager.StopAll();
        die(classes.Score_Type.GOOD);
    }
    private void dressTheSmall()
    {
        // The rival dresses in the colour that was not asked for: when red is asked smallBlue is
        // shown, and when blue is asked smallRed is shown.
        if (redOrBlue == 0)
        {
            smallBlue[smallCounter].SetActive(true);
        }
        else
        {
            smallRed[smallCounter].SetActive(true);
        }
        smallCounter += 1;
        // After the piece at index 13 the counter is 14 and the repeating call is cancelled, so
        // the index never goes past 13.
        if (smallCounter > 13)
        {
            Debug.Log("END GAME BAD");
            sManager.StopAll();
            canClick = false;
            CancelInvoke();
            die(classes.Score_Type.BAD);
        }
    }

    private void goUp(GameObject target, MouseEventType type)
    {
        // Moves every button up 2.98 units in 0.2 s, but only while button 27 is still below y =
        // -3; clicks stay closed until the move is done.
        if (type == MouseEventType.CLICK && canClick == true && dressButtons[27].transform.position.y < -3f)
        {
            canClick = false;
            sManager.Play(clickFXClip);
            for (int i = 0; i < dressButtons.Length; i++)
            {
                dressButtons[i].transform.DOMove(new Vector3(dressButtons[i].transform.position.x, dressButtons[i].transform.position.y + 2.98f, 0), 0.2f).OnComplete(klikk);
            }
        }
    }
    private void goDown(GameObject target, MouseEventType type)
    {
        // Mirrors goUp: every button moves down 2.98 units while button 0 is above y = 3.
        if (type == MouseEventType.CLICK && canClick == true && dressButtons[0].transform.position.y > 3f)
        {
            canClick = false;
            sManager.Play(clickFXClip);
            for (int i = 0; i < dressButtons.Length; i++)
            {
                dressButtons[i].transform.DOMove(new Vector3(dressButtons[i].transform.position.x, dressButtons[i].transform.position.y - 2.98f,0), 0.2f).OnComplete(klikk);
            }
        } 
    }
    private void klikk()
    {
        // Runs when each of the 28 move tweens completes; the first completion already reopens
        // clicks.
        canClick = true;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
