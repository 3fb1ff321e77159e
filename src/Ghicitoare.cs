/*
 * Runs a listen-and-pick round game: each round plays a voice clip and shows four pictures, one
 * matching the clip and three others, in shuffled slots. A right pick plays feedback and starts
 * the next round after a delay; a wrong pick costs a life and unlocks after a pause. After five
 * correct rounds, or when lives run out, die is called with 1 or 0. A white overlay fade hides
 * each change of round.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Common;
using EduUtils.UI;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.GameUtil;
using UnityEngine.UI;
using DG.Tweening;
using EduUtils.Sound;

public class Ghicitoare : MainGameScript{

    public GameObject[] pictures = new GameObject[4];

    public AudioClip[] hangok = new AudioClip[14];

    public GameObject reloadSound;

    private Randomizer curAnsRand = new Randomizer(0, 13);


    public GameObject effect;

    public Animator animator;
    public SpriteRenderer white;

    public bool canClick;


    public AudioClip bg;
    private SoundManager sManager;

    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip bgClip;
    private SoundClip[] minden = new SoundClip[14];

    public AudioClip goodFX;
    public AudioClip badFX;

    public LifeHUD lifeHUD;


    private AudibleSound curSound;


    private List<GameObject> clickedAlready;

    private int curAns;

    private int rounds;

    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();


        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");


        sManager.getLayerByName("BACKGROUND").Volume *= 0.126f;


		sManager.Play(bgClip).loop = true;


        // Voice clip indices match the picture ObjectSequence child indices, so minden[curAns] is
        // the sound for the answer picture.
        for (var i = 0; i < hangok.Length; i++)
        {
            minden[i] = sManager.addSound(hangok[i], "VOICE") ;
        }




        for (var i = 0; i < pictures.Length; i++)
        {
            pictures[i].AddComponent<MouseEventSystem>().MouseEvent += check;
        }

        reloadSound.AddComponent<MouseEventSystem>().MouseEvent += soundReplay;


        animator.Play("idle_nano");

        doGame();
    }


    private void soundReplay(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.DOWN && canClick)
        {
            if (curSound != null)
            {
                curSound.Stop();
            }
            curSound = sManager.Play(minden[curAns]);
        }
    }

    private void doGame()
    {
        // Reset per round so each picture can be picked at most once in it.
        clickedAlready = new List<GameObject>();

        List<int> numbers = new List<int>();

        for (var i = 0; i < 14; i++)
        {
            numbers.Add(i);
        }

        curAns = curAnsRand.getRandom();

        // Removing the answer before shuffling keeps the three other pictures distinct from it and
        // from one another.
        numbers.Remove(curAns);
        ArrayUtils.randomizeList(ref numbers);

        // The array of picture objects is shuffled, so which object receives the answer through
        // pictures[3] changes each round.
        ArrayUtils.randomize(ref pictures);

        for(var i = 0; i < 3; i++)
        {
            pictures[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)numbers[i];
        }

        pictures[3].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)curAns;

        playSound();
    }

    private void playSound()
    {
        if(curSound != null)
        {
            curSound.Stop();
        }

        curSound = sManager.Play(minden[curAns]);
        // katt sets canClick once the clip's length has passed, so the player hears the full
        // prompt before picking.
        Invoke("katt", curSound.Sound.Length);
        Debug.Log(curSound.Sound.Length);
    }

    private void katt()
    {
        canClick = true;
    }


    private void check(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.DOWN && canClick && !clickedAlready.Contains(target))
        {
            canClick = false;
            clickedAlready.Add(target);
            if (target.GetComponent<ObjectSequence>().CurrentChildIndex == curAns)
            {
                Debug.Log("ok");
                sManager.Play(goodFXClip);

                animator.Play("good_nano");

                
                Invoke("reloadGame", 1.5f);
                GameObject clickEffect = Instantiate(effect);
                clickEffect.transform.position = target.transform.position;
            }

            else
            {
                // The life count left after the decrement ends the game at zero before any
                // wrong-pick feedback plays.
                if(lifeHUD.decreaseLifes() == 0)
                {
                    Debug.Log("end game bad!");
                    die(0); //fail

                    return;
                }

                Debug.Log("bad click");
                sManager.Play(badFXClip);


                animator.Play("bad_nano");

                // canClick stays false during this pause; after a correct pick it stays false
                // until the next round's clip finishes.
                Invoke("katt", 1.3f);
            }
        }
    }

    private void reloadGame()
    {
        rounds++;
        if(curSound != null)
        {
            curSound.Stop();
        }
        // rounds only grows on correct picks, so five right answers end the game.
        if(rounds == 5){
            Debug.Log("end game good");
            canClick = false;
            die(1);
            return;
        }

        white.gameObject.SetActive(true);
        // doGame runs when the overlay is fully opaque, so the new pictures are swapped in while
        // hidden; the second tween waits out that first 0.6 s and fades the overlay back out.
        white.DOFade(1, 0.6f).OnComplete(doGame); //COMPLETED KOZEPEN A FEHER!!!!
        white.DOFade(0, 0.6f).SetDelay(0.6f).OnComplete(feherDone);
    }

    private void feherDone()
    {
        white.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
