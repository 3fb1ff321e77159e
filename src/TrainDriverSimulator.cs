/*
 * Runs a train-stoking quiz. Each round, two ObjectSequence targets get a random count, and the
 * player selects that many shovels and that many buckets, then presses each side's check button. A
 * correct check moves the selected tools one at a time to a target spot, plays each tool's
 * animation, hides it and dims that check button. A wrong check clears the selection and costs a
 * life once a particle effect finishes. When both sides are done a new round starts; the game ends
 * well after the third round, or badly when lives reach zero. canClick locks input while a check
 * is being processed.
 */
using System;
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;
using System.Collections.Generic;
using EduUtils.Interface;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Sound;

public class TrainDriverSimulator : MainGameScript
{
    public int questionsToAsk = 4;
    public ObjectSequence coalTarget, waterTarget;
    public GameObject[] allBuckets, allShowels;

    /// <summary>
    /// Tools in play: the first five of each full set on difficulty 0, otherwise the whole sets.
    /// </summary>
    public GameObject[] buckets, showels;
    public Vector3 bucketTargetPosition, showelTargetPosition;

    public GameObject showelCheckButton, waterCheckButton;

    public ParticleSystemCleaner badFXPrefab;

    [ReadOnly]
    public bool canClick = true;
    /// <summary>
    /// Per-side locks that go false once that side's check succeeds and stay false until askQ
    /// starts the next round.
    /// </summary>
    private bool canClickOnWater = true, canClickOnCoal = true;

    [ReadOnly]
    public bool coalDone, waterDone;
    [ReadOnly]
    public int asked;

    /// <summary>
    /// Round limit. askQ increments asked at the start of each round, so with 3 the game ends when
    /// the third round is completed.
    /// </summary>
    private const int TO_ASK = 3;

    /// <summary>
    /// Each draws a target count; askQ subtracts 1 to get the sequence child index, and the checks
    /// expect index + 1 selected tools.
    /// </summary>
    private Randomizer coalTargetRandom, waterTargetRandom;
    private List<GameObject> selectedShowels;
    public List<GameObject> selectedBuckets;

    /// <summary>
    /// Start position of the tool being animated; the tools move one at a time, so a single field
    /// covers them all.
    /// </summary>
    private Vector3 originalPosition;

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip clickFX;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip clickFXClip;
    private SoundClip bgClip;

    public LifeHUD lifeHUD;

    void Awake()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        //Just diminishing the volume a little bit.
        sManager.getLayerByName("BACKGROUND").Volume = sManager.getLayerByName("BACKGROUND").Volume * 0.126f;

        sManager.Play(bgClip).loop = true;

        // Difficulty 0 keeps five tools of each kind and deactivates the rest; the loop indexes
        // both full sets from 0 to 9, so each set needs at least ten entries.
        if (DificultyLevel.SelectedDifficulty == 0)
        {
            this.buckets = new GameObject[5];
            this.showels = new GameObject[5];

            for (int i = 0; i < 10; i++)
            {
                if (i < 5)
                {
                    this.buckets[i] = allBuckets[i];
                    this.showels[i] = allShowels[i];
                }
                else
                {
                    allBuckets[i].SetActive(false);
                    allShowels[i].SetActive(false);
                }
            }

            // In this mode a draw of 3 gives child index 2, so three tools must be selected on
            // that side.
            this.coalTargetRandom = new Randomizer(1, 5);
            this.waterTargetRandom = new Randomizer(1, 5);
        }
        else
        {
            this.buckets = allBuckets;
            this.showels = allShowels;

            this.coalTargetRandom = new Randomizer(1, 10);
            this.waterTargetRandom = new Randomizer(1, 10);
        }
    }

    // Use this for initialization
    void Start()
    {
        // showels is indexed by the bucket count, so it must be at least as long as buckets.
        for (int i = 0; i < this.buckets.Length; i++)
        {
            this.buckets[i].GetOrAddComponent<MouseEventSystem>().MouseEvent += bucketClick;
            this.showels[i].GetOrAddComponent<MouseEventSystem>().MouseEvent += showelClick;
        }

        // askQ creates the selection lists that the check and click handlers read, so it must run
        // before any of them can fire.
        this.askQ();
        this.showelCheckButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += checkShowels;
        this.waterCheckButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += checkBuckets;
    }

    private void checkShowels(GameObject target, MouseEventType type)
    {
        // The alpha test rejects a check button that its finished side dimmed to 0.5; askQ
        // restores the alpha to 1.
        if (type == MouseEventType.CLICK && canClick && this.selectedShowels.Count > 0 && target.GetComponent<SpriteRenderer>().color.a == 1)
        {
            this.canClick = false;

            // The child index is the target count minus 1, so index 2 requires exactly three
            // selected shovels.
            if (this.selectedShowels.Count == this.coalTarget.CurrentChildIndex + 1)
            {
                sManager.Play(goodFXClip);
                procShowelAnim(0);
            }
            else
            {
                // Toggling removes each tool from selectedShowels, so the loop walks a copy;
                // afterwards the selection and its tint are fully cleared.
                GameObject[] temp = new GameObject[this.selectedShowels.Count];
                this.selectedShowels.CopyTo(temp);

                foreach (GameObject go in temp)
                {
                    this.togleShowel(go);
                }

				ParticleSystemCleaner cParticle = Instantiate(this.badFXPrefab);
				// The life loss waits for the effect to finish, and canClick stays false until
				// then.
				cParticle.ParticleSystemDone += procBadClick;
				
				
				sManager.Play(badFXClip);

            }
        }
    }

    private void procBadClick(ParticleSystemEvent target)
    {

        // A result of 0 from decreaseLifes ends the game; otherwise input is unlocked for another
        // try.
        if(lifeHUD.decreaseLifes() == 0)
        {
            Debug.Log("end game bad!");
			
            sManager.StopAll();
            die(EndMode.BAD);
        }
        else
        {
            Debug.Log("bad click done!");
            this.canClick = true;
        }
    }

    /// <summary>
    /// Same flow as checkShowels, for buckets against waterTarget.
    /// </summary>
    private void checkBuckets(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick && this.selectedBuckets.Count > 0 && target.GetComponent<SpriteRenderer>().color.a == 1)
        {
            this.canClick = false;
            if (this.selectedBuckets.Count == this.waterTarget.CurrentChildIndex + 1)
            {
				sManager.Play(goodFXClip);
                procBucketAnim(0);
            }
            else
            {
                GameObject[] temp = new GameObject[this.selectedBuckets.Count];
                this.selectedBuckets.CopyTo(temp);

                foreach (GameObject go in temp)
                {
                    this.togleBucket(go);
                }

				ParticleSystemCleaner cParticle = Instantiate(this.badFXPrefab);
				cParticle.ParticleSystemDone += procBadClick;

                sManager.Play(badFXClip);
            }
        }
    }

    private void bucketClick(GameObject target, MouseEventType type)
    {
        // Selection toggles only while no check is running and the water side is unfinished;
        // clicking a selected bucket again unselects it.
        if (type == MouseEventType.CLICK && canClick && canClickOnWater)
        {
            this.togleBucket(target);
            sManager.Play(clickFXClip);
        }
    }

    private void showelClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick && canClickOnCoal)
        {
            this.togleShowel(target);
            sManager.Play(clickFXClip);
        }
    }

    /// <summary>
    /// Every caller here passes 0. togleBucket removes that bucket from the list, so the next call
    /// reaches the next one, and the chain ends when the list is empty.
    /// </summary>
    private void procBucketAnim(int bucketIndex)
    {
        if (this.selectedBuckets.Count == 0)
        {
            // An empty list means every selected bucket has been animated. The side is marked done
            // and locked, and its button is dimmed to the alpha that checkBuckets rejects.
            this.waterDone = true;
            this.canClickOnWater = false;
            Debug.Log("Anim complete!");
            var checkSpriteRenderer = waterCheckButton.GetComponent<SpriteRenderer>();
            var mColor = checkSpriteRenderer.color;
            mColor.a = 0.5f;
            checkSpriteRenderer.color = mColor;
            this.canClick = true;
            this.checkLevel();
            return;
        }

        GameObject cTarget = this.selectedBuckets[bucketIndex];
        // Saved before the move so bucketAnimComplete can return the hidden bucket to its place
        // for the next round.
        this.originalPosition = cTarget.transform.position;
        this.togleBucket(cTarget);
        // After a 1-second linear move the tool's own animation plays; its completion continues
        // the chain.
        cTarget.transform.DOMove(this.bucketTargetPosition, 1).SetEase(Ease.Linear).OnComplete(
          () => { this.doBucketToolAnim(cTarget); }
        );
    }

    /// <summary>
    /// Same chain as procBucketAnim, but for shovels and the coal side.
    /// </summary>
    private void procShowelAnim(int showelIndex)
    {
        if (this.selectedShowels.Count == 0)
        {
            Debug.Log("Anim complete!");
            this.canClickOnCoal = false;
            var checkSpriteRenderer = showelCheckButton.GetComponent<SpriteRenderer>();
            var mColor = checkSpriteRenderer.color;
            mColor.a = 0.5f;
            checkSpriteRenderer.color = mColor;
            this.canClick = true;
            this.coalDone = true;
            this.checkLevel();
            return;
        }

        GameObject cTarget = this.selectedShowels[showelIndex];
        this.originalPosition = cTarget.transform.position;
        this.togleShowel(cTarget);
        cTarget.transform.DOMove(this.showelTargetPosition, 1).SetEase(Ease.Linear).OnComplete(
          () => { this.doShowelToolAnim(cTarget); }
        );
    }

    private void checkLevel()
    {
        if (this.waterDone && this.coalDone)
        {
            // asked counts the rounds started so far, so it is 3 when the third round finishes.
            if (this.asked >= TO_ASK)
            {
                Debug.Log("end game good!");
				canClick = false;
                die(EndMode.GOOD);
            }
            else
            {
                this.askQ();
            }
        }
    }

    private void doBucketToolAnim(GameObject cBucket)
    {
        ToolAnim t = cBucket.GetComponent<ToolAnim>();
        t.Play();
        // askQ's ToolAnim.Reset clears this subscription, so a tool used in an earlier round does
        // not call the handler twice.
        t.AnimationComplete += this.bucketAnimComplete;
    }

    private void doShowelToolAnim(GameObject cShowel)
    {
        ToolAnim t = cShowel.GetComponent<ToolAnim>();
        t.Play();
        t.AnimationComplete += this.showelAnimComplete;
    }

    private void showelAnimComplete(GameObject target)
    {
        // Hiding the tool keeps it out of further clicks this round; askQ reactivates it.
        target.SetActive(false);
        target.transform.position = this.originalPosition;
        this.procShowelAnim(0);
    }

    private void bucketAnimComplete(GameObject target)
    {
        target.SetActive(false);
        target.transform.position = this.originalPosition;
        this.procBucketAnim(0);
    }

    private void togleBucket(GameObject target)
    {
        if (this.selectedBuckets.Contains(target))
        {
            this.selectedBuckets.Remove(target);
            // Removing the tint component restores the unselected look.
            Destroy(target.GetComponent<_2dxFX_ColorRGB>());
        }
        else
        {
            this.selectedBuckets.Add(target);
            var _2dx = target.GetOrAddComponent<_2dxFX_ColorRGB>();
            // These channel offsets mark a tool as selected; shovels and their first child get the
            // same values.
            _2dx._ColorR = -0.38f;
            _2dx._ColorG = 0.551f;
            _2dx._ColorB = -0.38f;
        }
    }

    private void togleShowel(GameObject target)
    {
        if (this.selectedShowels.Contains(target))
        {
            this.selectedShowels.Remove(target);
            Destroy(target.GetComponent<_2dxFX_ColorRGB>());
            // A shovel's first child carries a second sprite that is tinted and untinted with the
            // parent, so every shovel needs at least one child.
            Destroy(target.transform.GetChild(0).gameObject.GetComponent<_2dxFX_ColorRGB>());
        }
        else
        {
            this.selectedShowels.Add(target);
            var _2dx = target.GetOrAddComponent<_2dxFX_ColorRGB>();
            _2dx._ColorR = -0.38f;
            _2dx._ColorG = 0.551f;
            _2dx._ColorB = -0.38f;
            var child2dx = target.transform.GetChild(0).gameObject.GetOrAddComponent<_2dxFX_ColorRGB>();
            child2dx._ColorR = -0.38f;
            child2dx._ColorG = 0.551f;
            child2dx._ColorB = -0.38f;
        }
    }

    private void askQ()
    {
        this.waterDone = false;
        this.coalDone = false;

        this.canClickOnCoal = true;
        this.canClickOnWater = true;

        // Start's call to askQ makes asked 1, so asked always equals the number of the current
        // round.
        this.asked++;

        for (int i = 0; i < this.buckets.Length; i++)
        {
            this.buckets[i].SetActive(true);
            this.showels[i].SetActive(true);

            // Reset returns each tool to its idle clip and drops the AnimationComplete handlers
            // added in the last round.
            this.buckets[i].GetComponent<ToolAnim>().Reset();
            this.showels[i].GetComponent<ToolAnim>().Reset();
        }


        var checkSpriteRenderer = waterCheckButton.GetComponent<SpriteRenderer>();
        var mColor = checkSpriteRenderer.color;
        mColor.a = 1;
        checkSpriteRenderer.color = mColor;

        checkSpriteRenderer = showelCheckButton.GetComponent<SpriteRenderer>();
        mColor = checkSpriteRenderer.color;
        mColor.a = 1;
        checkSpriteRenderer.color = mColor;


        // New empty lists, which must exist before any click or check handler runs.
        this.selectedBuckets = new List<GameObject>();
        this.selectedShowels = new List<GameObject>();

        // A draw of 4 gives child index 3, so the coal check then expects four selected shovels.
        this.coalTarget.CurrentChildIndex = (uint)(this.coalTargetRandom.getRandom() - 1);
        this.waterTarget.CurrentChildIndex = (uint)(this.waterTargetRandom.getRandom() - 1);
    }

    // Update is called once per frame

    void Update()
    {

    }
}
