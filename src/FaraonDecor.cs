/*
 * Lets the player dress a pharaoh figure from five categories of parts by sliding out one
 * category's panel at a time and picking an item from it. Start wires every category button, panel
 * item and the OK button to mouse handlers. openOrCloseTheSide slides the pressed button, the
 * background and that category's items 4.47 units right and locks the other buttons until the same
 * button slides them back. showObject turns on the matching big piece at the picked frame and
 * unlocks the OK button, whose handler ends the game through die(1). curIndex, isOut and nowOpen
 * are the state these handlers share.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using EduUtils.Sound;

public class FaraonDecor : MainGameScript {

    /// <summary>
    /// The branches in openOrCloseTheSide choose by button name but lock by index, so eye_button
    /// must sit at 0, hair_button at 1, lant_button at 2 and hat_button at 3; any other name is
    /// treated as the button at 4.
    /// </summary>
    public GameObject[] buttons = new GameObject[5];
    public GameObject[] eyeSmall = new GameObject[5];
    public GameObject[] hairSmall = new GameObject[5];
    public GameObject[] lantSmall = new GameObject[5];
    public GameObject[] hatSmall = new GameObject[5];
    public GameObject[] beardSmall = new GameObject[5];
    public GameObject eyeBig;
    public GameObject hairBig;
    public GameObject lantBig;
    public GameObject hatBig;
    public GameObject beardBig;
    public GameObject bg;
    public GameObject effect;
    public GameObject effectPos;
    public GameObject okButton;
    public AudioClip bgS;
    public AudioClip goodFX;
    public AudioClip clickFX;

    /// <summary>
    /// done turns this off for good, after which no panel slides and no item is placed.
    /// </summary>
    private bool canClick = true;
    /// <summary>
    /// Stays false until at least one item has been placed, so the OK button ignores presses on an
    /// undressed figure.
    /// </summary>
    private bool canClickOnDone;
    /// <summary>
    /// The order matches buttons and allPieces: eye, hair, chain, hat, beard, so one curIndex
    /// addresses all three.
    /// </summary>
    private List<GameObject[]> allSmall = new List<GameObject[]>();
    private List<GameObject> allPieces = new List<GameObject>();
    /// <summary>
    /// Buttons whose panel is out or still sliding back; created by doGame at the end of Start,
    /// before any click can be handled.
    /// </summary>
    private List<GameObject> nowOpen;
    /// <summary>
    /// True while a panel is out; it is cleared when a close starts, not when the slide ends.
    /// </summary>
    private bool isOut = false;
    /// <summary>
    /// Category of the latest button press, which tells showObject which panel's items count.
    /// </summary>
    private int curIndex = 0;
    private int curFr = 0;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip clickFXClip;
    private SoundClip bgClip;

    // Use this for initialization
    void Start () {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bgS, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");
        sManager.getLayerByName("BACKGROUND").Volume *= 0.126f; 
        sManager.Play(bgClip).loop = true;

        allSmall.Add(eyeSmall);
        allSmall.Add(hairSmall);
        allSmall.Add(lantSmall);
        allSmall.Add(hatSmall);
        allSmall.Add(beardSmall);

        allPieces.Add(eyeBig);
        allPieces.Add(hairBig);
        allPieces.Add(lantBig);
        allPieces.Add(hatBig);
        allPieces.Add(beardBig);

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].AddComponent<MouseEventSystem>().MouseEvent += openOrCloseTheSide;
        }

        for(int i = 0; i < allSmall.Count; i++)
        {
            for(int j = 0; j < allSmall[i].Length; j++)
            {
                allSmall[i][j].AddComponent<MouseEventSystem>().MouseEvent += showObject;
            }
        }

        okButton.AddComponent<MouseEventSystem>().MouseEvent += done;

        doGame();
    }

    /// <summary>
    /// Only a press after at least one placement counts, and both flags are cleared first, so a
    /// second OK press or a later panel click does nothing.
    /// </summary>
    private void done(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown)
        {
            if (canClickOnDone)
            {
                Debug.Log("endGame");
                canClick = false;
                canClickOnDone = false;
                die(1);
            }
        }
    }

    /// <summary>
    /// curFr is the clicked item's position in the open category's array, and that number becomes
    /// the big piece's frame; for example, the third hat item gives curFr 2 and the big hat shows
    /// frame 2. A later pick in the same category only changes the frame of the piece that is
    /// already active.
    /// </summary>
    private void showObject(GameObject target, MouseEventType type)
    {
        curFr = System.Array.IndexOf(allSmall[curIndex], target);
        if (type == MouseEventType.MouseDown)
        {
            if (canClick && isOut)
            {
                allPieces[curIndex].SetActive(true);
                allPieces[curIndex].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)curFr;
                canClickOnDone = true;
                Instantiate(effect).transform.position = effectPos.transform.position;
                sManager.Play(goodFXClip);
            }
        } 
    }

    private void doGame()
    {
        nowOpen = new List<GameObject>();
    }

    /// <summary>
    /// A press on a closed button slides its panel out, and a press on the open button slides it
    /// back. While a panel is still sliding back, its button stays in nowOpen with isOut false, so
    /// a press on it matches neither branch and is ignored.
    /// </summary>
    private void openOrCloseTheSide(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown)
        {
            if (canClick)
            {
                curIndex = System.Array.IndexOf(buttons, target);
                sManager.Play(clickFXClip);
                if (!isOut && !nowOpen.Contains(target))
                {
                    // Button, background and panel items all move by the same 4.47 units so they
                    // stay aligned; closing moves them back by the same amount. A slide still
                    // running is finished first, so each move starts from its resting place.
                    bg.transform.DOComplete();
                    target.transform.DOMove(new Vector3(target.transform.position.x + 4.47f, target.transform.position.y, 0f), .2f, false);
                    bg.transform.DOMove(new Vector3(bg.transform.position.x + 4.47f, bg.transform.position.y, 0f), .2f, false);

                    for (int i = 0; i < allSmall[curIndex].Length; i++)
                    {
                        allSmall[curIndex][i].transform.DOMove(new Vector3(allSmall[curIndex][i].transform.position.x + 4.47f, allSmall[curIndex][i].transform.position.y, 0f), .2f, false);
                    }

                    isOut = true;
                    // Each branch leaves only the pressed button clickable; for example,
                    // hair_button keeps index 1 on and turns off 0, 2, 3 and 4.
                    if (target.name == "eye_button")
                    {
                        for (int i = 1; i < buttons.Length; i++)
                        {
                            buttons[i].GetComponent<BoxCollider2D>().enabled = false;
                        }
                    }
                    else if (target.name == "hair_button")
                    {
                        buttons[0].GetComponent<BoxCollider2D>().enabled = false;
                        for (int i = 2; i < buttons.Length; i++)
                        {
                            buttons[i].GetComponent<BoxCollider2D>().enabled = false;
                        }
                    }
                    else if (target.name == "lant_button")
                    {
                        buttons[0].GetComponent<BoxCollider2D>().enabled = false;
                        buttons[1].GetComponent<BoxCollider2D>().enabled = false;
                        for (int i = 3; i < buttons.Length; i++)
                        {
                            buttons[i].GetComponent<BoxCollider2D>().enabled = false;
                        }
                    }
                    else if (target.name == "hat_button")
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            buttons[i].GetComponent<BoxCollider2D>().enabled = false;
                        }
                        buttons[4].GetComponent<BoxCollider2D>().enabled = false;
                    }
                    else
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            buttons[i].GetComponent<BoxCollider2D>().enabled = false;
                        }
                    }

                    // Recorded so that the same button's next press takes the closing branch.
                    nowOpen.Add(target);

                }
                else if (isOut && nowOpen.Contains(target))
                {
                    // Running tweens are finished first, so the 4.47 subtraction starts from the
                    // open position and the pieces land where they began.
                    target.transform.DOComplete();
                    bg.transform.DOComplete();
                    target.transform.DOMove(new Vector3(target.transform.position.x - 4.47f, target.transform.position.y, 0f), .2f, false);
                    bg.transform.DOMove(new Vector3(bg.transform.position.x - 4.47f, bg.transform.position.y, 0f), .2f, false);

                    for (int i = 0; i < allSmall[curIndex].Length; i++)
                    {
                        // back runs once per panel item, and each run takes this button out of
                        // nowOpen; opening another panel is already possible because isOut goes
                        // false at once.
                        allSmall[curIndex][i].transform.DOComplete();
                        allSmall[curIndex][i].transform.DOMove(new Vector3(allSmall[curIndex][i].transform.position.x - 4.47f, allSmall[curIndex][i].transform.position.y, 0f), .2f, false).OnComplete(() => back(target));
                    }

                    // All colliders come back on at once, so another category can open while this
                    // one is still sliding.
                    for (int i = 0; i < buttons.Length; i++)
                    {
                        buttons[i].GetComponent<BoxCollider2D>().enabled = true;
                    }

                    isOut = false;
                }
            }
        }
    }

    /// <summary>
    /// Called from each item's close tween; removing a button that is no longer in the List changes
    /// nothing, so only the first call has an effect.
    /// </summary>
    private void back(GameObject closed)
    {
        nowOpen.Remove(closed);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
