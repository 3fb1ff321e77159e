/*
 * Runs a two-level matching game. In level one, an upper face blinks and the player clicks the
 * lower face with the same frame; each match shows that frame's colour family in the matching
 * column and records it in upFamilyOrder. Level two spawns a scrollable row of member faces from
 * those families. For each column in turn, the player picks every member of its family and then
 * the digit equal to the member count. Shared indices and click flags pass state between mouse
 * handlers and delayed invokes; wrong clicks cost lives, and three solved families end with
 * die(1).
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils;
using EduUtils.Events;
using DG.Tweening;
using EduUtils.Common;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;

public class FaceMatchNew : EduUtils.Interface.MainGameScript
{
    public GameObject bigEffect, smallEffect, clickEffect, leftArrow, rightArrow, arrow, facesDownLvl2;
    public GameObject[] smallNr = new GameObject[9];
    public GameObject[] smallbackBoard = new GameObject[9];
    public GameObject[] bigNr = new GameObject[3];
    public GameObject[] bigbackBoard = new GameObject[3];

    /// <summary>
    /// The three up/down faces share frame indices 0..2, and allColorPeoples is indexed by that
    /// same frame value, so a frame number doubles as a family index.
    /// </summary>
    public GameObject[] facesUpLvl1 = new GameObject[3], facesDownLvl1 = new GameObject[3], allColorPeoples = new GameObject[3];
    /// <summary>
    /// Member sprites per family, indexed by a face's frame offset within its band plus one (red
    /// frame 0 activates redPeople[1], brown frame 9 activates brownPeople[1]).
    /// </summary>
    public GameObject[] redPeople = new GameObject[10], brownPeople = new GameObject[10], yellowPeople = new GameObject[10];
    /// <summary>
    /// Gates face clicks in both levels and the scroll arrows; it is cleared while a scroll tween
    /// or the number choice is running.
    /// </summary>
    bool canClick = true;
    Randomizer faceFrameRandLvl1 = new Randomizer(0, 2, false);
    /// <summary>
    /// Faces already handled in the current step; wrong ones stay blocked until the list is
    /// replaced at the next step.
    /// </summary>
    List<GameObject> clickedAlready = new List<GameObject>(), clickedAlreadyBad = new List<GameObject>();
    /// <summary>
    /// Only true between numberChoice and a correct digit, so number buttons ignore clicks at other
    /// times.
    /// </summary>
    bool canClickOnNr;
    /// <summary>
    /// In level one, the index of the upper face being matched; level two resets it to 0 and uses
    /// it as the family slot into upFamilyOrder and memberNr.
    /// </summary>
    int currFace;
    /// <summary>
    /// One member count per family slot, in column order.
    /// </summary>
    List<int> memberNr = new List<int>();
    Randomizer memberNrRand;
    /// <summary>
    /// Running totals of picked members per colour, compared against the count for the current
    /// slot.
    /// </summary>
    int redNr, brownNr, yellowNr, curFamily, rounds;
    /// <summary>
    /// X positions of the three family columns, indexed by curFamily, where the pointer arrow
    /// hovers.
    /// </summary>
    float[] arrowPosX = new float[3] { -5.82f, 0.45f, 6.47f };
    /// <summary>
    /// Leftmost slot of the level-2 row; moveFacesToLeft scrolls the row no further right than it.
    /// </summary>
    float firstPosX = -6.71f, posY = -4f;
    /// <summary>
    /// Frame indices for the level-two row; level one fills only its own local list, so this one
    /// starts empty here.
    /// </summary>
    List<int> allframes = new List<int>();
    List<GameObject> allFaces = new List<GameObject>();
    /// <summary>
    /// Family index (0 red, 1 brown, 2 yellow, by frame) revealed in each column, filled left to
    /// right as level one is solved.
    /// </summary>
    List<int> upFamilyOrder = new List<int>();
    public AudioClip bg, goodFX, badFX, clickFX;
    SoundManager sManager;
    SoundClip goodFXClip, badFXClip, clickFXClip, bgClip;
    public LifeHUD lifeHUD;

    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");
        // Multiplies the layer's current volume, so the music level is relative to whatever the
        // layer holds after reset.
        sManager.getLayerByName("BACKGROUND").Volume *= 0.126f;
        sManager.Play(bgClip).loop = true;

        leftArrow.SetActive(false);
        rightArrow.SetActive(false);
        arrow.SetActive(false);
        // Hidden until level one reveals the families and level two fills in the counts.
        for (int i = 0; i < 3; i++)
        {
            allColorPeoples[i].SetActive(false);
            bigNr[i].SetActive(false);
            bigbackBoard[i].SetActive(false);
        }
       // currFace is 0 here, so the blinking starts on the first upper face.
       startBlink();

        doGame();
    }

    /// <summary>
    /// Clearing the wrong-click list lets faces rejected for the previous target be tried again for
    /// the new one.
    /// </summary>
    void startBlink()
    {
        clickedAlreadyBad = new List<GameObject>();
        InvokeRepeating("blink1", 0, 0.8f);
    }
    /// <summary>
    /// Turns the negative effect off now and schedules blink2 to turn it on 0.4 s later, producing
    /// an alternating highlight on the target face.
    /// </summary>
    void blink1()
    {
        facesUpLvl1[currFace].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_Negative>().enabled = false;
        InvokeRepeating("blink2", 0.4f, 8f);
    }
    void blink2()
    {
        facesUpLvl1[currFace].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_Negative>().enabled = true;
    }
    void doGame() //család megjelenítés
    {
        for (int i = 0; i < 3; i++)
        {
            facesDownLvl1[i].AddComponent<MouseEventSystem>().MouseEvent += checkFirstFace;
        }
        // Copies the chosen frames, then shuffles them onto the lower row, so each upper frame has
        // a matching lower face in a different order.
        List<int> allframes = new List<int>();
        for (int i = 0; i < 3; i++)
        {
            int rand = faceFrameRandLvl1.getRandom();
            allframes.Add(rand);
            facesUpLvl1[i].SetActive(true);
            facesUpLvl1[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)rand;
            facesUpLvl1[i].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_Negative>().enabled = false;
        }
        ArrayUtils.randomizeList<int>(ref allframes);
        for (int i = 0; i < 3; i++)
        {
            facesDownLvl1[i].SetActive(true);
            facesDownLvl1[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)allframes[i];
        }
    }

    /// <summary>
    /// A match is judged only by equal frame indices between the clicked lower face and the current
    /// upper face.
    /// </summary>
    void checkFirstFace(GameObject target, MouseEventType type)
    {
        if(type== MouseEventType.MOUSE_DOWN && canClick && !clickedAlready.Contains(target) && !clickedAlreadyBad.Contains(target))
        {
            if(target.GetComponent<ObjectSequence>().CurrentChildIndex == facesUpLvl1[currFace].GetComponent<ObjectSequence>().CurrentChildIndex)
            {
                Debug.Log("ok");
                clickedAlready.Add(target);

                sManager.Play(goodFXClip);
                // Stops the blink invokes so the hidden face is left with its effect off.
                CancelInvoke();
                facesUpLvl1[currFace].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_Negative>().enabled = false;
                Instantiate(clickEffect).transform.position = target.transform.position;
                facesUpLvl1[currFace].SetActive(false);
                GameObject newEffect=Instantiate(smallEffect);
                // The column (currFace) picks the x position, and the matched frame picks which
                // family group is shown there; e.g., currFace 1 with frame 2 places
                // allColorPeoples[2] at x 0.44 and appends 2 to upFamilyOrder.
                if (currFace == 0)
                {
                    if (facesUpLvl1[currFace].GetComponent<ObjectSequence>().CurrentChildIndex == 0)
                    {
                        allColorPeoples[0].transform.position = new Vector3(-6.06f, 1.1f, 0);
                        allColorPeoples[0].SetActive(true);
                        newEffect.transform.position = allColorPeoples[0].transform.position;
                        upFamilyOrder.Add(0);
                    }
                    else if (facesUpLvl1[currFace].GetComponent<ObjectSequence>().CurrentChildIndex == 1)
                    {
                        allColorPeoples[1].transform.position = new Vector3(-6.06f, 1.1f, 0);
                        allColorPeoples[1].SetActive(true);
                        newEffect.transform.position = allColorPeoples[1].transform.position;
                        upFamilyOrder.Add(1);
                    }
                    else
                    {
                        allColorPeoples[2].transform.position = new Vector3(-6.06f, 1.1f, 0);
                        allColorPeoples[2].SetActive(true);
                        newEffect.transform.position = allColorPeoples[2].transform.position;
                        upFamilyOrder.Add(2);
                    }
                }
                else if (currFace == 1)
                {
                    if (facesUpLvl1[currFace].GetComponent<ObjectSequence>().CurrentChildIndex == 0)
                    {
                        allColorPeoples[0].transform.position = new Vector3(0.44f, 1.1f, 0);
                        allColorPeoples[0].SetActive(true);
                        newEffect.transform.position = allColorPeoples[0].transform.position;
                        upFamilyOrder.Add(0);
                    }
                    else if (facesUpLvl1[currFace].GetComponent<ObjectSequence>().CurrentChildIndex == 1)
                    {
                        allColorPeoples[1].transform.position = new Vector3(0.44f, 1.1f, 0);
                        allColorPeoples[1].SetActive(true);
                        newEffect.transform.position = allColorPeoples[1].transform.position;
                        upFamilyOrder.Add(1);
                    }
                    else
                    {
                        allColorPeoples[2].transform.position = new Vector3(0.44f, 1.1f, 0);
                        allColorPeoples[2].SetActive(true);
                        newEffect.transform.position = allColorPeoples[2].transform.position;
                        upFamilyOrder.Add(2);
                    }
                }
                else
                {
                    if (facesUpLvl1[currFace].GetComponent<ObjectSequence>().CurrentChildIndex == 0)
                    {
                        allColorPeoples[0].transform.position = new Vector3(6.41f, 1.1f, 0);
                        allColorPeoples[0].SetActive(true);
                        newEffect.transform.position = allColorPeoples[0].transform.position;
                        upFamilyOrder.Add(0);
                    }
                    else if (facesUpLvl1[currFace].GetComponent<ObjectSequence>().CurrentChildIndex == 1)
                    {
                        allColorPeoples[1].transform.position = new Vector3(6.41f, 1.1f, 0);
                        allColorPeoples[1].SetActive(true);
                        newEffect.transform.position = allColorPeoples[1].transform.position;
                        upFamilyOrder.Add(1);
                    }
                    else
                    {
                        allColorPeoples[2].transform.position = new Vector3(6.41f, 1.1f, 0);
                        allColorPeoples[2].SetActive(true);
                        newEffect.transform.position = allColorPeoples[2].transform.position;
                        upFamilyOrder.Add(2);
                    }
                }               

                currFace++;
                // After the third match, level-one clicks are locked and level two takes over.
                if (currFace == 3)
                {
                    Debug.Log("endLevel");
                    canClick = false;
                    level2doGame();
                }
                else
                {
                    startBlink();
                }
            }
            else
            {
                // Marking the face stops the same wrong face from costing more than one life for
                // this target.
                clickedAlreadyBad.Add(target);
                if (lifeHUD.decreaseLifes() == 0)
                {
                    Debug.Log("end game bad!");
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

    /// <summary>
    /// Switches the scene to level two, unhooks and hides level-one faces, and builds the member
    /// row from upFamilyOrder and fresh member counts.
    /// </summary>
    void level2doGame()
    {
        currFace = 0;
        leftArrow.SetActive(true);
        rightArrow.SetActive(true);
        leftArrow.AddComponent<MouseEventSystem>().MouseEvent += moveFacesToLeft;
        rightArrow.AddComponent<MouseEventSystem>().MouseEvent += moveFacesToRight;
        for (int i = 0; i < 3; i++)
        {
            facesDownLvl1[i].GetComponent<MouseEventSystem>().MouseEvent -= checkFirstFace;
            facesDownLvl1[i].SetActive(false);
        }
        // Difficulty 0 uses the Randomizer bounds 1 and 4, and any other difficulty uses 1 and 9,
        // matching how many digit buttons are wired below.
        if(EduUtils.Interface.DificultyLevel.SelectedDifficulty == 0)
        {
            memberNrRand = new Randomizer(1, 4, false);
        }
        else
        {
            memberNrRand = new Randomizer(1, 9, false);
        }

        for (int i = 0; i < 3; i++)
        {
            int rand = memberNrRand.getRandom();
            memberNr.Add(rand);
        }
        // Total faces to spawn; e.g., counts 2, 3 and 1 give 6.
        int nr = memberNr[0] + memberNr[1] + memberNr[2];
        // These bounds line up with the bands showMember tests: frames below 9 are red, 9 to 17
        // brown, and above 17 yellow.
        Randomizer redFrameRand = new Randomizer(0, 8, false), brownFrameRand = new Randomizer(9, 17, false), yellowFrameRand = new Randomizer(18, 26, false);
        // Each slot draws its memberNr count of frames from the randomizer of the family shown in
        // that column, so the row holds exactly the faces the player must find.
        for (int i = 0; i < memberNr[0]; i++)
        {
            if (upFamilyOrder[0] == 0)
            {
                int rand = redFrameRand.getRandom();
                allframes.Add(rand);
            }
            else if (upFamilyOrder[0] == 1)
            {
                int rand = brownFrameRand.getRandom();
                allframes.Add(rand);
            }
            else if (upFamilyOrder[0] == 2)
            {
                int rand = yellowFrameRand.getRandom();
                allframes.Add(rand);
            }                
        }
        for (int i = 0; i < memberNr[1]; i++)
        {
            if (upFamilyOrder[1] == 0)
            {
                int rand = redFrameRand.getRandom();
                allframes.Add(rand);
            }
            else if (upFamilyOrder[1] == 1)
            {
                int rand = brownFrameRand.getRandom();
                allframes.Add(rand);
            }
            else if (upFamilyOrder[1] == 2)
            {
                int rand = yellowFrameRand.getRandom();
                allframes.Add(rand);
            }                
        }
        for (int i = 0; i < memberNr[2]; i++)
        {
            if (upFamilyOrder[2] == 0)
            {
                int rand = redFrameRand.getRandom();
                allframes.Add(rand);
            }
            else if (upFamilyOrder[2] == 1)
            {
                int rand = brownFrameRand.getRandom();
                allframes.Add(rand);
            }
            else if (upFamilyOrder[2] == 2)
            {
                int rand = yellowFrameRand.getRandom();
                allframes.Add(rand);
            }                
        }
        // Shuffling mixes the families so members must be picked out of a mixed row.
        ArrayUtils.randomizeList<int>(ref allframes);
        for (int i = 0; i < nr; i++)
        {
            GameObject go = Instantiate(facesDownLvl2);
            // Faces are spaced 4.41 apart from firstPosX; with 6 faces the x values are -6.71,
            // -2.30, 2.11, 6.52, 10.93 and 15.34, so some start past x 7 and need the right arrow.
            go.transform.position = new Vector3(firstPosX + 4.41f * i, posY, 0);
            go.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)allframes[i];
            go.GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_Negative>().enabled = false;
            allFaces.Add(go);
        }
        for (int i = 0; i < allFaces.Count; i++)
        {
            allFaces[i].AddComponent<MouseEventSystem>().MouseEvent += showMember;
        }
        // Difficulty 0 wires only the first four digit buttons, matching the smaller member count
        // range.
        if (EduUtils.Interface.DificultyLevel.SelectedDifficulty == 0)
        {
            for (int i = 0; i < 4; i++)
            {
                smallNr[i].GetOrAddComponent<MouseEventSystem>().MouseEvent += checkFamilyNumber;
            }
        }
        else
        {
            for (int i = 0; i < smallNr.Length; i++)
            {
                smallNr[i].GetOrAddComponent<MouseEventSystem>().MouseEvent += checkFamilyNumber;
            }
        }
        lvl2NextStep();
    }
    /// <summary>
    /// Starts a family step: moves the arrow over column curFamily, starts its bobbing, and reopens
    /// face clicks with a fresh picked list.
    /// </summary>
    void lvl2NextStep()
    {
        arrow.transform.position = new Vector3(arrowPosX[curFamily], arrow.transform.position.y, 0);
        InvokeRepeating("arrowMove", 0, 0.61f);
        arrow.SetActive(true);
        clickedAlready = new List<GameObject>();
        canClick = true;

    }
    /// <summary>
    /// A click counts only if the face's frame band matches the family in the current column; the
    /// face is then tinted negative to mark it as chosen.
    /// </summary>
    void showMember(GameObject target, MouseEventType type)
    {
        if(type== MouseEventType.MOUSE_DOWN && canClick && !clickedAlreadyBad.Contains(target) && !clickedAlready.Contains(target))
        {
            int frame = (int)target.GetComponent<ObjectSequence>().CurrentChildIndex;

            sManager.Play(clickFXClip);
            if (target.GetComponent<ObjectSequence>().CurrentChildIndex< 9 && upFamilyOrder[currFace]==0)
            {
                redPeople[frame + 1].SetActive(true);
                target.GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_Negative>().enabled = true;
                clickedAlready.Add(target);
                redNr++;

                Debug.Log("redNr: "+ redNr);
                Debug.Log("memberNr[currFace]: " + memberNr[currFace]);
                // Once every member of this family is found, face clicks lock and the digit row
                // slides in after a short delay.
                if (redNr == memberNr[currFace])
                {
                    Debug.Log("done people");
                    canClick = false;
                    Invoke("numberChoice", 0.2f);
                }
            }
            else if (target.GetComponent<ObjectSequence>().CurrentChildIndex < 18 && target.GetComponent<ObjectSequence>().CurrentChildIndex > 8 && upFamilyOrder[currFace] == 1)
            {
                // Subtracting 9 maps brown frames 9..17 onto the same offsets as red; e.g., frame
                // 12 activates brownPeople[4].
                brownPeople[frame - 9 + 1].SetActive(true);
                target.GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_Negative>().enabled = true;
                clickedAlready.Add(target);
                brownNr++;

                Debug.Log("brownNr: " + brownNr);
                Debug.Log("memberNr[currFace]: " + memberNr[currFace]);
                if (brownNr == memberNr[currFace])
                {
                    Debug.Log("done people");
                    canClick = false;
                    Invoke("numberChoice", 0.2f);
                }
            }
            else if (target.GetComponent<ObjectSequence>().CurrentChildIndex > 17 && upFamilyOrder[currFace] == 2)
            {
                // Subtracting 18 maps yellow frames onto offsets from 0; e.g., frame 18 activates
                // yellowPeople[1].
                yellowPeople[frame - 18 + 1].SetActive(true);
                target.GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_Negative>().enabled = true;
                clickedAlready.Add(target);
                yellowNr++;
                Debug.Log(yellowNr);

                Debug.Log("yellowNr: " + yellowNr);
                Debug.Log("memberNr[currFace]: " + memberNr[currFace]);
                if (yellowNr == memberNr[currFace])
                {
                    Debug.Log("done people");
                    canClick = false;
                    Invoke("numberChoice", 0.2f);
                }
            }
            else
            {
                Debug.Log("nem ok");
                clickedAlreadyBad.Add(target);
                if (lifeHUD.decreaseLifes() == 0)
                {
                    Debug.Log("end game bad!");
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
    /// <summary>
    /// Slides the digit boards down 1.36 units over 0.2 s into view and opens number clicks;
    /// checkFamilyNumber slides them back up by the same amount.
    /// </summary>
    void numberChoice() //számok animálása
    {
        canClickOnNr = true;
        if (EduUtils.Interface.DificultyLevel.SelectedDifficulty == 0)
        {
            for (int i = 0; i < 4; i++)
            {
                smallbackBoard[i].transform.DOMove(new Vector3(smallbackBoard[i].transform.position.x, smallbackBoard[i].transform.position.y - 1.36f, 0), 0.2f);
                smallNr[i].transform.DOMove(new Vector3(smallNr[i].transform.position.x, smallNr[i].transform.position.y - 1.36f, 0), 0.2f);
                smallNr[i].GetOrAddComponent<MouseEventSystem>().MouseEvent += checkFamilyNumber;
            }
        }
        else
        {
            for (int i = 0; i < smallNr.Length; i++)
            {
                smallbackBoard[i].transform.DOMove(new Vector3(smallbackBoard[i].transform.position.x, smallbackBoard[i].transform.position.y - 1.36f, 0), 0.2f);
                smallNr[i].transform.DOMove(new Vector3(smallNr[i].transform.position.x, smallNr[i].transform.position.y - 1.36f, 0), 0.2f);
                smallNr[i].GetOrAddComponent<MouseEventSystem>().MouseEvent += checkFamilyNumber;
            }
        }
    }
    /// <summary>
    /// Moves the arrow to y 3.5, and the repeating arrowMove1 moves it to 3.65, so together they
    /// bob it over the current column until CancelInvoke.
    /// </summary>
    void arrowMove()
    {
        arrow.transform.DOMove(new Vector3(arrowPosX[curFamily], 3.5f, 0), 0.3f);
        InvokeRepeating("arrowMove1", 0.3f, 0.61f);
    }
    void arrowMove1()
    {
        arrow.transform.DOMove(new Vector3(arrowPosX[curFamily], 3.65f, 0), 0.3f);
    }
    void checkFamilyNumber(GameObject target, MouseEventType type)
    {
        if(type== MouseEventType.MOUSE_DOWN && canClickOnNr && !clickedAlreadyBad.Contains(target))
        {
            // The digit's frame index is compared directly with the member count, so a button's
            // frame index is the value it stands for.
            if (target.GetComponent<ObjectSequence>().CurrentChildIndex == memberNr[currFace])
            {
                Debug.Log("ok");
                sManager.Play(goodFXClip);
                // Stops the arrow bobbing invokes before the step ends.
                CancelInvoke();
                canClickOnNr = false;
                bigbackBoard[curFamily].SetActive(true);
                bigNr[curFamily].SetActive(true);
                // The big board copies the chosen digit's frame to show the count under column
                // curFamily.
                bigNr[curFamily].GetComponent<ObjectSequence>().CurrentChildIndex = target.GetComponent<ObjectSequence>().CurrentChildIndex;
                Instantiate(bigEffect).transform.position = allColorPeoples[upFamilyOrder[currFace]].transform.position;
                if (EduUtils.Interface.DificultyLevel.SelectedDifficulty == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        smallbackBoard[i].transform.DOMove(new Vector3(smallbackBoard[i].transform.position.x, smallbackBoard[i].transform.position.y + 1.36f, 0), 0.2f);
                        smallNr[i].transform.DOMove(new Vector3(smallNr[i].transform.position.x, smallNr[i].transform.position.y + 1.36f, 0), 0.2f);
                    }
                }
                else
                {
                    for (int i = 0; i < smallNr.Length; i++)
                    {
                        smallbackBoard[i].transform.DOMove(new Vector3(smallbackBoard[i].transform.position.x, smallbackBoard[i].transform.position.y + 1.36f, 0), 0.2f);
                        smallNr[i].transform.DOMove(new Vector3(smallNr[i].transform.position.x, smallNr[i].transform.position.y + 1.36f, 0), 0.2f);
                    }
                }
                Invoke("reloadGame", 1);
            }
            else
            {
                Debug.Log("nem ok");
                clickedAlreadyBad.Add(target);
                if (lifeHUD.decreaseLifes() == 0)
                {
                    Debug.Log("end game bad!");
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

    /// <summary>
    /// Each correct count ends one family; after the third, the game ends successfully and all
    /// input and invokes are stopped.
    /// </summary>
    void reloadGame()
    {
       rounds++;
        if (rounds == 3)
        {
            Debug.Log("end Game good");
            die(1);
            CancelInvoke();
            canClick = false;
            canClickOnNr = false;
        }
        else
        {
            // currFace and curFamily advance together, so the family slot and the arrow column
            // stay in step.
            currFace++;
            curFamily++;
            clickedAlreadyBad = new List<GameObject>();
            lvl2NextStep();
        }
    }
    void moveFacesToLeft(GameObject target, MouseEventType type)
    {
        // Scrolling right-to-left is allowed only while the first face sits left of firstPosX, so
        // the row never moves past its starting slot.
        if(type== MouseEventType.MOUSE_DOWN && canClick && allFaces[0].transform.position.x < firstPosX)
        {
            // Locking clicks until klikk, 0.3 s later, lets the 0.2 s shift finish before the next
            // edge check or face click reads the positions.
            canClick = false;
            for (int i = 0; i < allFaces.Count; i++)
            {
                // Each press shifts every face by one slot spacing, 4.41 units.
                allFaces[i].transform.DOMove(new Vector3(allFaces[i].transform.position.x + 4.41f, allFaces[i].transform.position.y, 0), 0.2f).SetEase(Ease.Linear);
            }
            Invoke("klikk", 0.3f);
        }        
    }
    void moveFacesToRight(GameObject target, MouseEventType type)
    {
        // Only scrolls while the last face is still beyond x 7, so the row stops once its end is
        // in view.
        if(type== MouseEventType.MOUSE_DOWN && canClick && allFaces[allFaces.Count - 1].transform.position.x > 7f)
        {
            canClick = false;
            for (int i = 0; i < allFaces.Count; i++)
            {
                allFaces[i].transform.DOMove(new Vector3(allFaces[i].transform.position.x - 4.41f, allFaces[i].transform.position.y, 0), 0.2f).SetEase(Ease.Linear);
            }
            Invoke("klikk", 0.3f);
        }
    }

    void klikk()
    {
        canClick = true;
    }
    
    // Update is called once per frame
    void Update()
    {
    }
}
