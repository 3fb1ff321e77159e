/*
 * Runs a three-column timing game. Three clones rise into view, and beside each one a load bar
 * slides right for 11 seconds. The player clicks a clone once to flip it and restart its bar, then
 * clicks again to stop the bar; where the bar stops against a fixed X window decides whether a
 * round counts or a life is lost. Control goes from Start through doGame and startBar for the
 * first run, then loops per column through swapOrCheck, done, goBackDown, reload and katt, or
 * through dieFrig and reload when a bar reaches its end unclicked. Per-column state lives in
 * parallel arrays and lists indexed 0 to 2, while rounds, canClick and isEnd are shared, and the
 * game ends through the inherited die with 0 on losing the last life or 1 after 15 counted rounds.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Sound;



/// <summary>
/// Derives from MainGameScript, whose die method is called on both end paths.
/// </summary>
public class FrigaruieMain : MainGameScript
{

    /// <summary>
    /// Prefab cloned three times in Start. Each clone needs an ObjectSequence component, because
    /// the click and reload code set its CurrentChildIndex to 0, 1 or 2.
    /// </summary>
    public GameObject frigaruie;
    /// <summary>
    /// Spawned at a clone's position when that column's bar runs out unclicked.
    /// </summary>
    public GameObject poofEffect;

    /// <summary>
    /// Face sprites driven by ObjectSequence: index 0 is set on reload, 1 after a counted round and
    /// 2 after a lost life.
    /// </summary>
    public GameObject[] faces = new GameObject[3];
    /// <summary>
    /// Bars assigned in the scene and indexed the same as allFrig. Their X at the moment of a click
    /// is compared with that column's window.
    /// </summary>
    public GameObject[] loadBars = new GameObject[3];
    /// <summary>
    /// World X of each column, used both for spawning and for every later placement. Clones
    /// therefore only move vertically.
    /// </summary>
    private float[] posX = new float[] { -5.1f, 0.5699997f, 6.24f };

    /// <summary>
    /// Hidden start height below the view, and the visible height a clone rises to. done lifts a
    /// clone by 3.2 from wherever it is, not to a fixed height.
    /// </summary>
    private float posYFirst = -8.4f;
    private float posYFinal = -3.36f;

    /// <summary>
    /// Clones in spawn order. swapOrCheck finds the clicked column with IndexOf on this list, so
    /// its order must match posX, loadBars and faces.
    /// </summary>
    private List<GameObject> allFrig = new List<GameObject>();

    /// <summary>
    /// Global click gate, cleared on either end path and never set again.
    /// </summary>
    private bool canClick = true;
    /// <summary>
    /// Click count for the current attempt in each column: 0 means the next click is the first, 1
    /// means it is the stop. It goes back to 0 only in katt.
    /// </summary>
    private int[] clicks = new int[3];

    /// <summary>
    /// Zone of the first click in each column: 0 before the window, 1 inside it, 2 past it. A click
    /// exactly on a window edge matches no branch and keeps the previous attempt's value.
    /// </summary>
    private int[] firstSideNr = new int[3];

    /// <summary>
    /// Per-column gate. It opens when a bar starts and closes at the stop click or in done. Start
    /// fills it with copies of the three bool fields below, so later writes change only the list.
    /// </summary>
    private List<bool> canClicks = new List<bool>();

    /// <summary>
    /// Default false. These are read only once to seed canClicks, so every column starts closed
    /// until its bar starts.
    /// </summary>
    private bool canClick0;
    private bool canClick1;
    private bool canClick2;

    /// <summary>
    /// Captured in Start before any tween runs. reload, katt and dieFrig restore bars from
    /// initPosBar.
    /// </summary>
    private List<Vector3> initPosFrig = new List<Vector3>();
    private List<Vector3> initPosBar = new List<Vector3>();

    /// <summary>
    /// Selects the column that startBar serves next. The three rise tweens finish in order 0, 1, 2
    /// because of their staggered delays, so the count matches the clone that just finished.
    /// </summary>
    private int counter = 0;

    /// <summary>
    /// Counted rounds, shared by all columns. Reaching exactly 15 wins.
    /// </summary>
    private int rounds = 0;

    /// <summary>
    /// Set on either end path. reload and katt check it so that pending Invoke calls don't restart
    /// tweens after the end.
    /// </summary>
    private bool isEnd = false;

    /// <summary>
    /// Clips assigned in the inspector and registered in Start: bg on the BACKGROUND layer, the
    /// rest on SFX.
    /// </summary>
    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip clickFX;

    /// <summary>
    /// Handles returned by addSound. Every Play call in this class takes one of these rather than a
    /// raw AudioClip.
    /// </summary>
    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip clickFXClip;
    private SoundClip bgClip;

    /// <summary>
    /// The value returned by decreaseLifes is compared with 0 to decide whether a wrong stop ends
    /// the game.
    /// </summary>
    public LifeHUD lifeHUD;

    // Start is called before the first frame update
    void Start()
    {
        // The manager is reset before this scene's clips are added. The SoundClip handles returned
        // by addSound are kept for the Play calls that follow.
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        //set background volume because it's too loud
        sManager.getLayerByName("BACKGROUND").Volume *= 0.126f;
        // Multiplying by 0.126 scales the layer's current volume, so 1.0 becomes 0.126. Play's
        // return value is used to switch on looping so the music repeats.
        sManager.Play(bgClip).loop = true;

        //spawn the 3 frigaruies and add mouseEventListeners
        for (int i = 0; i<3;i++)
        { 
            // Each clone starts below the view at posYFirst. Its MouseEventSystem forwards every
            // mouse event to swapOrCheck, which acts only on MouseDown.
            GameObject frigaruieClone = Instantiate(frigaruie);
            frigaruieClone.transform.position = new Vector3(posX[i], posYFirst, 0f);
            frigaruieClone.AddComponent<MouseEventSystem>().MouseEvent += (target, type) => swapOrCheck(target, type);
            allFrig.Add(frigaruieClone);
        }

        //save initial position for later use
        for(int i = 0; i<3;i++)
        {

            // Read here, before doGame starts any tween, so these are the untouched scene
            // positions.
            initPosFrig.Add(allFrig[i].transform.position);
            initPosBar.Add(loadBars[i].transform.position);
        }

        //add boolean accordingly to loop through it using the counter int
        canClicks.Add(canClick0);
        canClicks.Add(canClick1);
        canClicks.Add(canClick2);

        // Starts only the first run. Later attempts are driven per column by reload and katt.
        doGame();

    }

    private void doGame()
    {
        // first start the animations and delay them based of the frigaruie number
        for (int i =0; i<3;i++)
        {
            // Delays of 0, 0.5 and 1.0 s stagger the rises. Each OnComplete calls startBar, which
            // picks its column from counter rather than from i.
            allFrig[i].transform.DOMove(new Vector3(posX[i], posYFinal, 0f), 0.3f).SetDelay(0.5f * i).SetEase(Ease.OutSine).OnComplete(startBar);
        }
        
    }

    /// <summary>
    /// Runs once per clone at the end of its first rise. It opens that column and starts its first
    /// bar run, but unlike katt it neither resets clicks nor moves the bar first.
    /// </summary>
    private void startBar()
    {
        //"activates" canClick for the frigaruie that is currently used and starts the animation
        canClicks[counter] = true;
        // Bar targets are world X -3.666, 2.571 and 8.746 for columns 0, 1 and 2, reached after 11
        // s with OutSine easing. Reaching the target calls dieFrig for that column.
        if (counter == 0)
        {
            
            loadBars[counter].transform.DOMove(new Vector3(-3.666f, loadBars[counter].transform.position.y, 0f), 11f).SetEase(Ease.OutSine).OnComplete(() => dieFrig(0));

        } else if (counter == 1)
        {

            loadBars[counter].transform.DOMove(new Vector3(2.571f, loadBars[counter].transform.position.y, 0f), 11f).SetEase(Ease.OutSine).OnComplete(() => dieFrig(1));

        }else
        {

            loadBars[counter].transform.DOMove(new Vector3(8.746f, loadBars[counter].transform.position.y, 0f), 11f).SetEase(Ease.OutSine).OnComplete(() => dieFrig(2));

        }
        // Wraps after 2 so the index stays in range. After the three first-rise calls counter is
        // back at 0, and startBar is not called again.
        counter++;
        if (counter > 2)
        {
            counter = 0;
        }
    }

    /// <summary>
    /// Runs when a bar finishes its 11 s tween unclicked. It takes no life and changes neither
    /// clicks nor canClicks; katt resets those after the reload.
    /// </summary>
    private void dieFrig(int curNr)
    {
        //kills the frigaruie because the catch was missed, plays particle effect under it, resets it's position, waits a sec and reloads
        GameObject poofEffectClone = Instantiate(poofEffect);
        // The poof is placed before the clone snaps down, so it appears where the clone was
        // visible.
        poofEffectClone.transform.position = allFrig[curNr].transform.position;
        allFrig[curNr].transform.position = new Vector3(posX[curNr], posYFirst, 0f);
        // The bar is first placed at its saved spot, then its X is set in local space just below;
        // only the Y of this move remains.
        loadBars[curNr].transform.position = initPosBar[curNr];
        if (curNr == 0)
        {
            // Local X -8.646, -2.409 and 3.766 are the bar start offsets. The first click and
            // reload use the same values.
            loadBars[curNr].transform.localPosition = new Vector3(-8.646f, loadBars[curNr].transform.localPosition.y, 0f);
            // Invoke finds the method by its string name, so renaming reload0, reload1 or reload2
            // breaks these calls without a compile error.
            Invoke("reload0", 1f);
        } else if (curNr == 1)
        {
            loadBars[curNr].transform.localPosition = new Vector3(-2.409f, loadBars[curNr].transform.localPosition.y, 0f);
            Invoke("reload1", 1f);
        } else
        {
            loadBars[curNr].transform.localPosition = new Vector3(3.766f, loadBars[curNr].transform.localPosition.y, 0f);
            Invoke("reload2", 1f);
        }

        
    }

    private void swapOrCheck(GameObject target, MouseEventType type)
    {
        //this is the swap or check function
        //to figure out which frig you can click we need to the index of the clicked target in the allFrig List and check the corresponding
        //canClick boolean first because we don't want any clicks until new game
        //we also need to check if it's in the "redpart" or not
        //if the frigaruie has been clicked already we check if it in the redPart or not and then proceed depending on the firstSideNr value:
        //firstSideNr = 0 ---> first click was before the red part, so a second click outside of it costs a life
        //firstSideNr = 1 ---> first click was red so the round counts
        //firstSideNr = 2 ---> first click was after the red part, so a second click outside of it costs a life
        if (type == MouseEventType.MouseDown)
        {
            // canClick blocks every column once the game has ended. canClicks[i] blocks only one
            // column between attempts.
            if (canClick)
            {
                // IndexOf returns -1 for an object not in allFrig, which matches no branch. The
                // index also selects the bar, face and window used below.
                if (allFrig.IndexOf(target) == 0 && canClicks[0])
                {
                    // First click of an attempt: it records the bar's zone, flips the clone and
                    // restarts the bar from its start, so the player gets a full new run in which
                    // to stop it.
                    if (clicks[0] == 0)
                    {
                        sManager.Play(clickFXClip);
                        clicks[0] = 1;

                        // Column 0's window is world X between -7.129 and -5.571. A bar at -6.0
                        // gives zone 1, at -8.0 zone 0, at -5.0 zone 2, and at exactly -7.129 no
                        // branch runs.
                        if (loadBars[0].transform.position.x < -5.571f && loadBars[0].transform.position.x > -7.129f)
                        {
                            target.GetComponent<ObjectSequence>().CurrentChildIndex = 1;
                            firstSideNr[0] = 1;
                        } else if (loadBars[0].transform.position.x < -7.129f)
                        {
                            target.GetComponent<ObjectSequence>().CurrentChildIndex = 0;
                            firstSideNr[0] = 0;
                        } else if (loadBars[0].transform.position.x > -5.571f)
                        {
                            target.GetComponent<ObjectSequence>().CurrentChildIndex = 2;
                            firstSideNr[0] = 2;
                        }
                        
                        // The Quaternion arguments are raw x, y, z, w components, not Euler
                        // angles. reload sets the rotation back.
                        target.transform.rotation = new Quaternion(0f, 180f, 0f, 0f);
                        // DOKill stops the running tween without calling its OnComplete, so the
                        // old tween's dieFrig does not fire.
                        loadBars[0].transform.DOKill();
                        loadBars[0].transform.localPosition = new Vector3(-8.646f, loadBars[0].transform.localPosition.y, 0f);
                        // The bar jumps to its local start offset, then a new 11 s tween heads for
                        // the same world target as before.
                        loadBars[0].transform.DOMove(new Vector3(-3.666f, loadBars[0].transform.position.y, 0f), 11f).SetEase(Ease.OutSine).OnComplete(() => dieFrig(0));
                    }
                    else
                    {
                        // Second click: the column closes at once, so further clicks do nothing
                        // until katt reopens it, and the bar freezes where it is.
                        canClicks[0] = false;
                        loadBars[0].transform.DOKill();

                        // This test reads the bar's local X, compared with the same numbers the
                        // first click used for world X.
                        if (loadBars[0].transform.localPosition.x < -5.571f && loadBars[0].transform.localPosition.x > (-7.129f))
                        {
                            // A stop inside the window counts whatever zone the first click was
                            // in.
                            rounds++;
                            done0();
                        }
                        else if (loadBars[0].transform.localPosition.x < (-7.129f))
                        {
                            // Outside the window the first click decides. First click at -6.0
                            // (zone 1), then a stop at local -8.0, counts the round. First click
                            // at -8.0 (zone 0), then the same stop, costs a life.
                            if (firstSideNr[0] == 2 || firstSideNr[0] == 0)
                            {
                                // Face index 2 stays shown until reload sets it back to 0.
                                faces[0].GetComponent<ObjectSequence>().CurrentChildIndex = 2;

                                // Each wrong stop calls decreaseLifes once. The game ends only
                                // when the returned value is exactly 0.
                                if(lifeHUD.decreaseLifes() == 0)
                                {
                                    Debug.Log("end game bad!");

                                    // End path: clicks are blocked, isEnd keeps pending reloads
                                    // from starting tweens, and tweens on all bars and clones are
                                    // stopped before die(0).
                                    canClick = false;
                                    isEnd = true;
                                    for (int i = 0; i < 3; i++)
                                    {
                                        loadBars[i].transform.DOKill();
                                        allFrig[i].transform.DOKill();
                                    }

                                    this.die(0);
                                }
                                else
                                {
                                    Debug.Log("bad click");
                                    sManager.Play(badFXClip);

                                    // Drops the clone out of view, then reloads the column after 1
                                    // s with no round counted.
                                    allFrig[0].transform.DOMove(new Vector3(posX[0], posYFirst, 0f), 0.3f).SetEase(Ease.OutSine);
                                    Invoke("reload0", 1f);
                                }
                                
                            }
                            else
                            {
                                rounds++;
                                done0();
                            }

                        }
                        else if (loadBars[0].transform.localPosition.x > (-5.571f))
                        {
                            // Mirrors the left side: zone 0 or 2 costs a life and zone 1 counts
                            // the round.
                            if (firstSideNr[0] == 2 || firstSideNr[0] == 0)
                            {
                                faces[0].GetComponent<ObjectSequence>().CurrentChildIndex = 2;

                                if(lifeHUD.decreaseLifes() == 0)
                                {
                                    Debug.Log("end game bad!");

                                    canClick = false;
                                    isEnd = true;
                                    for (int i = 0; i < 3; i++)
                                    {
                                        loadBars[i].transform.DOKill();
                                        allFrig[i].transform.DOKill();
                                    }

                                    this.die(0);
                                }
                                else
                                {
                                    Debug.Log("bad click");
                                    sManager.Play(badFXClip);

                                    allFrig[0].transform.DOMove(new Vector3(posX[0], posYFirst, 0f), 0.3f).SetEase(Ease.OutSine);
                                    Invoke("reload0", 1f);
                                }

                                
                            }
                            else
                            {
                                rounds++;
                                done0();
                            }

                        }




                    }

                } else if (allFrig.IndexOf(target) == 1 && canClicks[1])
                {
                    // Column 1 repeats column 0's logic with window -0.897 to 0.717, local start
                    // -2.409 and world target 2.571.
                    if (clicks[1] == 0)
                    {
                        sManager.Play(clickFXClip);
                        clicks[1] = 1;

                        // A bar at 0.0 gives zone 1, at -1.5 zone 0 and at 1.0 zone 2.
                        if (loadBars[1].transform.position.x < (0.717f) && loadBars[1].transform.position.x > (-0.897f))
                        {
                            target.GetComponent<ObjectSequence>().CurrentChildIndex = 1;
                            firstSideNr[1] = 1;
                        }
                        else if (loadBars[1].transform.position.x < (-0.897f))
                        {
                            target.GetComponent<ObjectSequence>().CurrentChildIndex = 0;
                            firstSideNr[1] = 0;
                        }
                        else if (loadBars[1].transform.position.x > (0.717f))
                        {
                            target.GetComponent<ObjectSequence>().CurrentChildIndex = 2;
                            firstSideNr[1] = 2;
                        }

                        target.transform.rotation = new Quaternion(0f, 180f, 0f, 0f);
                        loadBars[1].transform.DOKill();
                        loadBars[1].transform.localPosition = new Vector3(-2.409f, loadBars[1].transform.localPosition.y, 0f);
                        loadBars[1].transform.DOMove(new Vector3(2.571f, loadBars[1].transform.position.y, 0f), 11f).SetEase(Ease.OutSine).OnComplete(() => dieFrig(1));
                    }
                    else
                    {
                        canClicks[1] = false;
                        loadBars[1].transform.DOKill();

                        // As in column 0, the stop test reads local X.
                        if (loadBars[1].transform.localPosition.x < (0.717f) && loadBars[1].transform.localPosition.x > -0.897f)
                        {
                            rounds++;
                            done1();
                        }
                        else if (loadBars[1].transform.localPosition.x < (-0.897f))
                        {
                            if (firstSideNr[1] == 2 || firstSideNr[1] == 0)
                            {
                                faces[1].GetComponent<ObjectSequence>().CurrentChildIndex = 2;

                                if(lifeHUD.decreaseLifes() == 0)
                                {
                                    Debug.Log("end game bad!");

                                    canClick = false;
                                    isEnd = true;
                                    for (int i = 0; i < 3; i++)
                                    {
                                        loadBars[i].transform.DOKill();
                                        allFrig[i].transform.DOKill();
                                    }

                                    this.die(0);
                                }
                                else
                                {
                                    Debug.Log("bad click");
                                    sManager.Play(badFXClip);

                                    allFrig[1].transform.DOMove(new Vector3(posX[1], posYFirst, 0f), 0.3f).SetEase(Ease.OutSine);
                                    Invoke("reload1", 1f);
                                }


                                
                            }
                            else
                            {
                                rounds++;
                                done1();
                            }

                        }
                        else if (loadBars[1].transform.localPosition.x > (0.717f))
                        {
                            if (firstSideNr[1] == 2 || firstSideNr[1] == 0)
                            {
                                faces[1].GetComponent<ObjectSequence>().CurrentChildIndex = 2;

                                if (lifeHUD.decreaseLifes() == 0)
                                {
                                    Debug.Log("end game bad!");

                                    canClick = false;
                                    isEnd = true;
                                    for (int i = 0; i < 3; i++)
                                    {
                                        loadBars[i].transform.DOKill();
                                        allFrig[i].transform.DOKill();
                                    }

                                    this.die(0);
                                }
                                else
                                {
                                    Debug.Log("bad click");
                                    sManager.Play(badFXClip);

                                    allFrig[1].transform.DOMove(new Vector3(posX[1], posYFirst, 0f), 0.3f).SetEase(Ease.OutSine);
                                    Invoke("reload1", 1f);
                                }

                                
                            }
                            else
                            {
                                rounds++;
                                done1();
                            }

                        }




                    }

                } else if (allFrig.IndexOf(target) == 2 && canClicks[2])
                {
                    // Column 2 uses window 5.279 to 6.896, local start 3.766 and world target
                    // 8.746.
                    if (clicks[2] == 0)
                    {
                        sManager.Play(clickFXClip);
                        clicks[2] = 1;

                        // A bar at 6.0 gives zone 1, at 5.0 zone 0 and at 7.0 zone 2.
                        if (loadBars[2].transform.position.x < 6.896f && loadBars[2].transform.position.x > 5.279f)
                        {
                            target.GetComponent<ObjectSequence>().CurrentChildIndex = 1;
                            firstSideNr[2] = 1;
                        }
                        else if (loadBars[2].transform.position.x < (5.279f))
                        {
                            target.GetComponent<ObjectSequence>().CurrentChildIndex = 0;
                            firstSideNr[2] = 0;
                        }
                        else if (loadBars[2].transform.position.x > (6.896f))
                        {
                            target.GetComponent<ObjectSequence>().CurrentChildIndex = 2;
                            firstSideNr[2] = 2;
                        }

                        target.transform.rotation = new Quaternion(0f, 180f, 0f, 0f);
                        loadBars[2].transform.DOKill();
                        loadBars[2].transform.localPosition = new Vector3(3.766f, loadBars[2].transform.localPosition.y, 0f);
                        loadBars[2].transform.DOMove(new Vector3(8.746f, loadBars[2].transform.position.y, 0f), 11f).SetEase(Ease.OutSine).OnComplete(()=>dieFrig(2));
                    }
                    else
                    {
                        canClicks[2] = false;
                        loadBars[2].transform.DOKill();

                        // As in column 0, the stop test reads local X.
                        if (loadBars[2].transform.localPosition.x < (6.896f) && loadBars[2].transform.localPosition.x > (5.279f))
                        {
                            rounds++;
                            done2();
                        }
                        else if (loadBars[2].transform.localPosition.x < (5.279f))
                        {
                            if (firstSideNr[2] == 2 || firstSideNr[2] == 0)
                            {
                                faces[2].GetComponent<ObjectSequence>().CurrentChildIndex = 2;

                                if(lifeHUD.decreaseLifes() == 0)
                                {
                                    Debug.Log("end game bad!");

                                    canClick = false;
                                    isEnd = true;
                                    for (int i = 0; i < 3; i++)
                                    {
                                        loadBars[i].transform.DOKill();
                                        allFrig[i].transform.DOKill();
                                    }

                                    this.die(0);
                                }
                                else
                                {
                                    Debug.Log("bad click");
                                    sManager.Play(badFXClip);

                                    allFrig[2].transform.DOMove(new Vector3(posX[2], posYFirst, 0f), 0.3f).SetEase(Ease.OutSine);
                                    Invoke("reload2", 1f);
                                }
                                
                            }
                            else
                            {
                                rounds++;
                                done2();
                            }


                        }
                        else if (loadBars[2].transform.localPosition.x > (6.896f))
                        {
                            if (firstSideNr[2] == 2 || firstSideNr[2] == 0)
                            {
                                faces[2].GetComponent<ObjectSequence>().CurrentChildIndex = 2;

                                if(lifeHUD.decreaseLifes() == 0)
                                {
                                    Debug.Log("end game bad!");

                                    canClick = false;
                                    isEnd = true;
                                    for (int i = 0; i < 3; i++)
                                    {
                                        loadBars[i].transform.DOKill();
                                        allFrig[i].transform.DOKill();
                                    }

                                    this.die(0);
                                }
                                else
                                {
                                    Debug.Log("bad click");
                                    sManager.Play(badFXClip);

                                    allFrig[2].transform.DOMove(new Vector3(posX[2], posYFirst, 0f), 0.3f).SetEase(Ease.OutSine);
                                    Invoke("reload2", 1f);
                                }

                                
                            }
                            else
                            {
                                rounds++;
                                done2();
                            }

                        }




                    }

                }
            }
            
        }
    }


    /// <summary>
    /// Counted round for column 0; rounds was already raised by the caller. The clone lifts 3.2
    /// units over 0.3 s, for example from Y -3.36 to -0.16, and then goBackDown0 resets it.
    /// </summary>
    private void done0()
    {
        canClicks[0] = false;
        Debug.Log("done");

        sManager.Play(goodFXClip);
        allFrig[0].transform.DOMove(new Vector3(allFrig[0].transform.position.x, allFrig[0].transform.position.y + 3.2f, 0f), 0.3f).SetEase(Ease.OutSine).OnComplete(goBackDown0);
    }
    private void goBackDown0()
    {
        // Face index 1 marks the success until reload sets it to 0. The clone snaps back below the
        // view instead of tweening.
        faces[0].GetComponent<ObjectSequence>().CurrentChildIndex = 1;
        allFrig[0].transform.position = new Vector3(posX[0], posYFirst, 0f);
        // Update also ends the game at 15. If it acts first, it kills every clone tween, and this
        // callback never runs.
        if (rounds == 15)
        {
            Debug.Log("end game good");
            canClick = false;
            isEnd = true;
            for(int i = 0; i<3;i++)
            {
                loadBars[i].transform.DOKill();
                allFrig[i].transform.DOKill();
            }
            this.die(1);
        }
        else
        {
            // Otherwise the column starts a new attempt after 1 s through reload0 and then katt0.
            Invoke("reload0", 1f);
        }
        
    }
    /// <summary>
    /// Same as done0, for column 1.
    /// </summary>
    private void done1()
    {
        canClicks[1] = false;
        Debug.Log("done");

        sManager.Play(goodFXClip);
        allFrig[1].transform.DOMove(new Vector3(allFrig[1].transform.position.x, allFrig[1].transform.position.y + 3.2f, 0f), 0.3f).SetEase(Ease.OutSine).OnComplete(goBackDown1);
    }
    /// <summary>
    /// Same as goBackDown0, for column 1.
    /// </summary>
    private void goBackDown1()
    {
        faces[1].GetComponent<ObjectSequence>().CurrentChildIndex = 1;
        allFrig[1].transform.position = new Vector3(posX[1], posYFirst, 0f);
        if (rounds == 15)
        {
            Debug.Log("end game good");
            canClick = false;
            isEnd = true;
            for (int i = 0; i < 3; i++)
            {
                loadBars[i].transform.DOKill();
                allFrig[i].transform.DOKill();
            }
            this.die(1);
        }
        else
        {
            Invoke("reload1", 1f);
        }
        
    }
    /// <summary>
    /// Same as done0, for column 2.
    /// </summary>
    private void done2()
    {
        canClicks[2] = false;
        Debug.Log("done");

        sManager.Play(goodFXClip);
        allFrig[2].transform.DOMove(new Vector3(allFrig[2].transform.position.x, allFrig[2].transform.position.y + 3.2f, 0f), 0.3f).SetEase(Ease.OutSine).OnComplete(goBackDown2);
    }
    /// <summary>
    /// Same as goBackDown0, for column 2.
    /// </summary>
    private void goBackDown2()
    {
        faces[2].GetComponent<ObjectSequence>().CurrentChildIndex = 1;
        allFrig[2].transform.position = new Vector3(posX[2], posYFirst, 0f);
        if (rounds == 15)
        {
            Debug.Log("end game good");
            canClick = false;
            isEnd = true;

            for (int i = 0; i < 3; i++)
            {
                loadBars[i].transform.DOKill();
                allFrig[i].transform.DOKill();
            }
            this.die(1);
        }
        else
        {
            Invoke("reload2", 1f);
        }
    }


    /// <summary>
    /// Resets sprites, rotation and bar, then raises the clone. The resets still run after the game
    /// has ended; only the rise is skipped.
    /// </summary>
    private void reload0()
    {

        faces[0].GetComponent<ObjectSequence>().CurrentChildIndex = 0;
        allFrig[0].GetComponent<ObjectSequence>().CurrentChildIndex = 0;
        allFrig[0].transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
        loadBars[0].transform.position = initPosBar[0];
        // World position first, then the local X is overwritten with the start offset -8.646.
        // katt0 moves the bar to initPosBar again before its tween.
        loadBars[0].transform.localPosition = new Vector3(-8.646f, loadBars[0].transform.localPosition.y, 0f);

        if (isEnd == false)
        {
            // katt0 runs only after the 0.3 s rise, so the column reopens once the clone is back
            // in view.
            allFrig[0].transform.DOMove(new Vector3(posX[0], posYFinal, 0f), 0.3f).SetEase(Ease.OutSine).OnComplete(katt0);
        }
        
    }

    /// <summary>
    /// Same as reload0, for column 1 with start offset -2.409.
    /// </summary>
    private void reload1()
    {

        faces[1].GetComponent<ObjectSequence>().CurrentChildIndex = 0;
        allFrig[1].GetComponent<ObjectSequence>().CurrentChildIndex = 0;
        allFrig[1].transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
        loadBars[1].transform.position = initPosBar[1];
        loadBars[1].transform.localPosition = new Vector3(-2.409f, loadBars[1].transform.localPosition.y, 0f);

        if (isEnd == false)
        {
            allFrig[1].transform.DOMove(new Vector3(posX[1], posYFinal, 0f), 0.3f).SetEase(Ease.OutSine).OnComplete(katt1);
        }
        
    }

    /// <summary>
    /// Same as reload0, for column 2 with start offset 3.766.
    /// </summary>
    private void reload2()
    {

        faces[2].GetComponent<ObjectSequence>().CurrentChildIndex = 0;
        allFrig[2].GetComponent<ObjectSequence>().CurrentChildIndex = 0;
        allFrig[2].transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
        loadBars[2].transform.position = initPosBar[2];
        loadBars[2].transform.localPosition = new Vector3(3.766f, loadBars[2].transform.localPosition.y, 0f);

        if (isEnd == false)
        {
            allFrig[2].transform.DOMove(new Vector3(posX[2], posYFinal, 0f), 0.3f).SetEase(Ease.OutSine).OnComplete(katt2);
        }
    }

    /// <summary>
    /// Reopens column 0 for a new attempt. clicks goes back to 0 so the next click counts as a
    /// first click.
    /// </summary>
    private void katt0()
    {
        clicks[0] = 0;
        // Set even after the game ends; the global canClick still keeps clicks blocked then.
        canClicks[0] = true;

        if (isEnd == false)
        {
            loadBars[0].transform.position = initPosBar[0];

            // The bar restarts from its saved scene position. The run ends in dieFrig unless a
            // click kills the tween first.
            loadBars[0].transform.DOMove(new Vector3(-3.666f, loadBars[0].transform.position.y, 0f), 11f).SetEase(Ease.OutSine).OnComplete(() => dieFrig(0));
        }
        
    }
    /// <summary>
    /// Same as katt0, for column 1.
    /// </summary>
    private void katt1()
    {
        clicks[1] = 0;
        canClicks[1] = true;

        if (isEnd == false)
        {
            loadBars[1].transform.position = initPosBar[1];

            loadBars[1].transform.DOMove(new Vector3(2.571f, loadBars[1].transform.position.y, 0f), 11f).SetEase(Ease.OutSine).OnComplete(() => dieFrig(1));
        }
        
    }
    /// <summary>
    /// Same as katt0, for column 2.
    /// </summary>
    private void katt2()
    {
        clicks[2] = 0;
        canClicks[2] = true;

        if (isEnd == false)
        {
            loadBars[2].transform.position = initPosBar[2];

            loadBars[2].transform.DOMove(new Vector3(8.746f, loadBars[2].transform.position.y, 0f), 11f).SetEase(Ease.OutSine).OnComplete(() => dieFrig(2));
        }
    }

    // Update is called once per frame
    void Update()
    {
        //check if the game is done
        if (rounds == 15 && isEnd == false)
        {
            // Update's check runs on the frame after the fifteenth round is counted. It blocks
            // clicks, stops every tween and calls die(1) only once, since isEnd then stays true.
            Debug.Log("end game good");
            canClick = false;
            for (int i = 0; i < 3; i++)
            {
                loadBars[i].transform.DOKill();
                allFrig[i].transform.DOKill();
            }

            isEnd = true;
            this.die(1);
        }
    }

}
