/*
 * Steps through ten levels. doGame shows only levels[counter], resets that level's circle and
 * restores its grass. Outcomes arrive from TouchingTheHouse, which raises counter and calls
 * goodEnd, and from SlippedOut, which calls badEnd; each clears canCheck first. Every transition
 * fades the white sprite in, rebuilds the level when it is opaque and fades it out, then back
 * reopens canClick and canCheck. The reload button follows the same path without changing counter.
 */
using UnityEngine;

using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Sound;
using DG.Tweening;

using EduUtils.GameUtil;

public class WoodRotate : MainGameScript
{

    //---Obiectelee
    //--nivelele
    public GameObject[] levels = new GameObject[10];
    //--pietricelele
    public GameObject[] circles = new GameObject[10];

    public SpriteRenderer white;

    //Cand pot face click pe grass
    public bool canClick = true;
    //Cand pot sa anuntam end game
    public bool canCheck = true;

    public int counter;

    public GameObject reloadBtn;

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;
    

    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip badFXClip;
    SoundClip bgClip;

    public LifeHUD lifeHUD;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        sManager.getLayerByName("BACKGROUND").Volume = sManager.getLayerByName("BACKGROUND").Volume * 0.126f;
        sManager.Play(bgClip).loop = true;

        reloadBtn.AddComponent<MouseEventSystem>().MouseEvent += reloadGame;
        doGame();
    }

    void reloadGame(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.Click)
        {
            if (canClick == true)
            {
                white.gameObject.SetActive(true);
                canClick = false;
                // canCheck is cleared as well, so triggers firing while the level is rebuilt do
                // not count as a result.
                canCheck = false;

                white.DOFade(1, 0.6f).OnComplete(doGame);
                // The 0.6 s delay starts the fade-out as the fade-in ends, so back runs after 1.2
                // s in total.
                white.DOFade(0, 0.6f).SetDelay(0.6f).OnComplete(back);
            }
        }
    }

    public void goodEnd()
    {
        sManager.Play(goodFXClip);
        // counter is 10 only after ten successes, so the game ends before doGame would try to show
        // levels[10].
        if(counter == 10)
        {
            Debug.Log("endGame");
            canClick = false;
            die(1);
        }
        else
        {
            white.gameObject.SetActive(true);
            canClick = false;

            white.DOFade(1, 0.6f).OnComplete(doGame);
            white.DOFade(0, 0.6f).SetDelay(0.6f);

            // back is invoked after 1.2 s, matching the end of the two fades.
            Invoke("back", 1.2f);
        }
    }

    public void badEnd()
    {
        // When decreaseLifes returns 0 the game ends with die(0); any other value replays the
        // current level.
        if (lifeHUD.decreaseLifes() == 0)
        {
            Debug.Log("end game bad!");
            die(0);
        }
        else
        {
            Debug.Log("bad click");
            sManager.Play(badFXClip);
            white.gameObject.SetActive(true);
            canClick = false;

            white.DOFade(1, 0.6f).OnComplete(doGame);
            white.DOFade(0, 0.6f).SetDelay(0.6f).OnComplete(back);
        }
    }

    void back()
    {
        canClick = true;
        canCheck = true;
    }

    public void doGame()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].SetActive(false);
        }

        // counter must stay below the length of both levels and circles, because it indexes both
        // arrays.
        levels[counter].SetActive(true);

        circles[counter].GetComponent<InitPosSaver>().resetMe();

        // Only direct children of the level are checked for GrassBehavior.
        foreach (Transform child in levels[counter].transform)
        {
            if (child.GetComponent<GrassBehavior>() != null)
            {
                child.gameObject.GetComponent<GrassBehavior>().backTheAlpha();
            }
        }
    }


    // Update is called once per frame
    void Update()
    {
        
    }

}
