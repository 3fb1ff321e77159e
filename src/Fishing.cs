/*
 * Runs a fishing round in which fish with a colour and a symbol swim across at random heights, and
 * the player clicks those with a good symbol. sendFish spawns one fish on a repeating schedule and
 * keeps it in fishOnStage until its swim ends or it is caught. checkFish sorts clicks into
 * catches, which send the hook out and back, and wrong picks, which cost a life. Each catch ends
 * in showFishInBasket, which fills the bucket, speeds up spawning at 5 and 13 catches and ends the
 * round well at 20.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Fishing : MainGameScript
{
    public GameObject[] fishBucket = new GameObject[5];
    public GameObject undita;
    public GameObject unditaRotatePoint;
    public GameObject effect;
    public GameObject fish;

    //sound related stuff
    public int couner;
    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip bgClip;
    
    private Randomizer colorRand = Randomizer.CreateRandomizer<EduUtils.GameUtil.RandomizerRules.SemiRandom>(0, 3);
    /// <summary>
    /// Symbol indices 0-11 are good and 12-31 bad; checkFish uses the same split by testing for an
    /// index below 12.
    /// </summary>
    private Randomizer symbolRandGood = Randomizer.CreateRandomizer<EduUtils.GameUtil.RandomizerRules.SemiRandom>(0, 11);
    private Randomizer symbolRandBad = Randomizer.CreateRandomizer<EduUtils.GameUtil.RandomizerRules.SemiRandom>(12, 31);
    private bool canClick = true;
    private Vector3 unditaInitPos;

    
    private List<GameObject> clickedAlready = new List<GameObject>();
    private List<GameObject> fishOnStage = new List<GameObject>();
    /// <summary>
    /// Seconds a fish takes to cross the 21.4 units between x = -10.7 and x = 10.7; lowered at 5
    /// and 13 catches.
    /// </summary>
    private float speed = 10f;

    //manji mjerač života
    public LifeHUD lifeHUD;
    private void Start()
    {

        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        sManager.getLayerByName("BACKGROUND").Volume *= 0.126f;

        sManager.Play(bgClip).loop = true;

        doGame();
    }

    private void doGame()
    {
        // The first fish appears at once, then one every 3 s.
        InvokeRepeating("sendFish", 0f, 3f);
    }

    private void sendFish()
    {
        GameObject currFish = Instantiate(fish);
        Randomizer lRandGen = new Randomizer(0, 1);
        int leftOrRight = lRandGen.getRandom(true);
        Randomizer yRandGen = new Randomizer(-381, 127);
        // Integer division truncates toward zero, so heights are whole numbers from -3 to 1: -381
        // / 100 = -3, -50 / 100 = 0 and 127 / 100 = 1.
        int yPos = yRandGen.getRandom() / 100;
        int result = colorRand.getRandom();
        Randomizer rRandGen = new Randomizer(0, 2);
        // Values 0 and 1 pick a good symbol and 2 a bad one, so two of the three outcomes give a
        // good fish.
        int goodOrBad = rRandGen.getRandom();
        int resultSymbol = 0;
        if (goodOrBad == 0 || goodOrBad == 1)
        {
            resultSymbol = symbolRandGood.getRandom();
        }
        else
        {
            resultSymbol = symbolRandBad.getRandom();
        }

        currFish.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)result;
        // The symbol is a nested ObjectSequence under the current colour child, so it can only be
        // set after the colour has been chosen.
        currFish.GetComponent<ObjectSequence>().CurrentChild.GetComponentInChildren<ObjectSequence>().CurrentChildIndex = (uint)resultSymbol;

        if (leftOrRight == 0)
        {
            currFish.transform.position = new Vector3(-10.7f, yPos,0);
            // A fish starting on the left is turned about the y axis; the current symbol gets the
            // same turn as its local rotation, on top of the fish's.
            currFish.transform.rotation = new Quaternion(0f, 180, 0f, 0);
            // When the swim ends, destroyFish drops the fish from fishOnStage and destroys it.
            currFish.transform.DOMove(new Vector3(10.7f, yPos, 0), speed).SetEase(Ease.Linear).
            OnComplete(() =>
            {
                destroyFish(currFish);
            });
            currFish.GetComponent<ObjectSequence>().CurrentChild.GetComponentInChildren<ObjectSequence>().CurrentChild.GetComponent<Transform>().localRotation = new Quaternion(0f, 180, 0f, 0);
            Debug.Log(currFish.GetComponent<ObjectSequence>().CurrentChild.GetComponentInChildren<ObjectSequence>().CurrentChild.GetComponent<Transform>().rotation);
        }
        else
        {
            
            currFish.transform.position = new Vector3(10.7f, yPos,0);
            currFish.transform.rotation = new Quaternion(0f, 0f, 0f, 0);
            currFish.transform.DOMove(new Vector3(-10.7f, yPos, 0), speed).SetEase(Ease.Linear).
            OnComplete(() =>
            {
                destroyFish(currFish);
            });
        }
        // The handler is added per spawned fish because each one is a new instance.
        currFish.AddComponent<MouseEventSystem>().MouseEvent += checkFish;
        fishOnStage.Add(currFish);
    }
    private void checkFish(GameObject target, MouseEventType type)
    {
        // A fish is added to clickedAlready so clicking it again cannot take a second life or,
        // while the hook is still on its way to a good one, count a second catch.
        if (type == MouseEventType.CLICK && canClick == true && !clickedAlready.Contains(target))
        {
            if(target.GetComponent<ObjectSequence>().CurrentChild.GetComponentInChildren<ObjectSequence>().CurrentChildIndex < 12)
            {
                Debug.Log("ok");
                clickedAlready.Add(target);
                //sound
                sManager.Play(goodFXClip);

                fishOnStage.Remove(target);
                // Finds the angle from the hook's pivot to the fish in degrees (radians / 3.14 *
                // 180) and adds 90; a fish straight below the pivot gives -90 + 90 = 0, the
                // rotation showFishInBasket resets to.
                float rotationZ = (Mathf.Atan2(target.transform.position.y - unditaRotatePoint.transform.position.y,
                 target.transform.position.x - unditaRotatePoint.transform.position.x) / 3.14f * 180);
                rotationZ = rotationZ + 90;
                unditaRotatePoint.transform.rotation = Quaternion.Euler(new Vector3(
                0,
                0,
                rotationZ));
                // The hook's start position is saved so back() can return it there after the
                // catch; while the hook is still moving it is not at its start.
                if (!DOTween.IsTweening(undita.transform))
                {
                    unditaInitPos = undita.transform.position;
                }
                // The hook reaches the fish in 0.15 s; back then destroys the fish and returns the
                // hook.
                undita.transform.DOMove(new Vector3(target.transform.position.x, target.transform.position.y, 0), 0.15f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    back(target);
                });
            }
            else
            {
                clickedAlready.Add(target);
                // decreaseLifes returns the lives left; at 0 spawning stops and every fish on
                // stage is frozen before the round ends as BAD.
                if(lifeHUD.decreaseLifes() == 0)
                {
                    Debug.Log("end game bad!");
                    CancelInvoke();
                    canClick = false;
                    for (int i = 0; i < fishOnStage.Count; i++)
                {
                    fishOnStage[i].transform.DOKill();
                }
                    die(classes.Score_Type.BAD);
                }
                else
                {
                    Debug.Log("bad click");
                    //sound
                    sManager.Play(badFXClip);
                    // A wrong fish only shakes and keeps swimming; being in clickedAlready makes
                    // later clicks on it do nothing.
                    target.transform.DOShakeRotation(0.3f, 30, 10, 50, true); 
                }
                
            }
        }
    }

    private void back(GameObject target)
    {
        
        GameObject curEffect = Instantiate(effect);
        curEffect.transform.position = target.transform.position;
        Destroy(target);
        // The hook takes 0.15 s to return and showFishInBasket waits 0.2 s, so the rod is turned
        // back only once the hook is home.
        undita.transform.DOMove(unditaInitPos, 0.15f).SetEase(Ease.Linear);
        Invoke("showFishInBasket", 0.2f);
    }

    private void showFishInBasket()
    {
        unditaRotatePoint.transform.rotation = Quaternion.Euler(new Vector3(
               0,
               0,
               0));
        // Bucket images appear when couner is 0, 3, 6, 9 or 12 before the increment, that is on
        // the 1st, 4th, 7th, 10th and 13th catch, filling indices 0 to 4.
        if(couner % 3 == 0 & couner < 15)
        {
            fishBucket[couner/3].SetActive(true);
        }
        couner += 1;
        // The 20th catch ends the round; killing the remaining fish tweens stops their completions
        // from reaching destroyFish afterwards.
        if (couner == 20)
        {
            Debug.Log("END GAME GOOD");
            CancelInvoke();
            canClick = false;
                for (int i = 0; i < fishOnStage.Count; i++)
                {
                    fishOnStage[i].transform.DOKill();
                }
            CancelInvoke();
            die(classes.Score_Type.GOOD);
        }
        else if(couner == 5)
        {
            // The old spawn schedule has to be cancelled before a new one starts, or both would
            // run; a pending showFishInBasket stays.
            CancelInvoke("sendFish");
            // From the 5th catch fish cross in 8.5 s and spawn every 2 s; from the 13th they cross
            // in 7 s and spawn every 1 s.
            speed = 8.5f;
            InvokeRepeating("sendFish", 0f, 2f);
        }
        else if(couner == 13)
        {
            CancelInvoke("sendFish");
            speed = 7f;
            InvokeRepeating("sendFish", 0f, 1f);
        }
    }

    private void destroyFish(GameObject target)
    {
        // Runs when a fish's swim completes; keeping fishOnStage in step matters because both end
        // paths kill tweens only on the fish listed there.
        fishOnStage.Remove(target);
        Destroy(target);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
