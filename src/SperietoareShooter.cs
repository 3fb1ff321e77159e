/*
 * Runs a shooting game. Every two seconds a scarecrow prefab spawns at a random height on a random
 * side and is tweened across the screen. A mouse click pulls the arrow back to backPos and then
 * fires it with a physics force toward the clicked point. canClick and isMoving lock aiming and
 * firing from the click until arrowBack resets the arrow; arrowBack is public and is also called
 * by badShoot. badShoot costs a life and ends the game badly at zero, and endGameGood ends it
 * well. Both ending paths stop spawning, freeze live obstacles and destroy the arrow.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.GameUtil;
using EduUtils.Sound;
using UnityEngine.UI;

public class SperietoareShooter : MainGameScript
{
    public GameObject sperietoare;
    public GameObject arrow;

    public int counter;
    public int badCounter;

    public GameObject backPos;
    public AudioClip bg;
    public AudioClip badFX;
    public LifeHUD lifeHUD;

    private bool isMoving = false;

	/// <summary>
	/// Heights are integers that are divided by 100 at spawn, so a draw of 163 places the scarecrow
	/// at y = 1.63.
	/// </summary>
	private readonly Randomizer heightRand = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(163, 487);
	/// <summary>
	/// Picks the spawn side: 0 starts the scarecrow on the left, and any other value starts it on
	/// the right.
	/// </summary>
	private readonly Randomizer sideRand = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(0, 1);

	private Vector3 initPos;
    private Vector3 curMousePos;

    private SoundManager sManager;
    private SoundClip badFXClip;
    private SoundClip bgClip;
    public List<GameObject> obstacleOnStage;

    bool canClick = true;
    bool isEnd = false;

    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        badFXClip = sManager.addSound(badFX, "SFX");

        //Just diminishing the volume a little bit.
        sManager.getLayerByName("BACKGROUND").Volume = sManager.getLayerByName("BACKGROUND").Volume * 0.126f;

        sManager.Play(bgClip).loop = true;

        initPos = arrow.transform.position;
        doGame();
    }

    private void doGame()
    {
        obstacleOnStage = new List<GameObject>();
        // Calls sendSperietoare by name immediately and then every 2 seconds, until CancelInvoke
        // runs in either ending path.
        InvokeRepeating("sendSperietoare",0,2);
    }

    private void sendSperietoare()
    {
        GameObject curObstacle = GameObject.Instantiate(sperietoare); 
        int side = sideRand.getRandom();
        int height = heightRand.getRandom();

        if (side == 0)
        {
            curObstacle.transform.position = new Vector3(-10.26f, height/100f, 0);
            // Turns the left-side spawn about the y axis, so it appears mirrored relative to a
            // right-side spawn.
            curObstacle.transform.rotation = new Quaternion(0, 180, 0, 0);
            // The move covers 20.52 units in 6 seconds, about 3.42 units per second, and on
            // completion the scarecrow is removed and destroyed.
            curObstacle.transform.DOMove(new Vector3(10.26f, curObstacle.transform.position.y, 0), 6).SetEase(Ease.Linear).OnComplete(() => { doneTween(curObstacle); });
        }
        else
        {
            curObstacle.transform.position = new Vector3(10.26f, height/100f, 0);
            curObstacle.transform.DOMove(new Vector3(-10.26f, curObstacle.transform.position.y, 0), 6).SetEase(Ease.Linear).OnComplete(() => { doneTween(curObstacle); });          
        }
        // The list lets the ending paths kill the tweens still running on live scarecrows.
        obstacleOnStage.Add(curObstacle);
    }

    private void doneTween(GameObject currObj)
    {
        // Removing the object before Destroy keeps the ending loops from reaching objects that are
        // already gone.
        obstacleOnStage.Remove(currObj);
        Destroy(currObj);
        Debug.Log("destroyed");
    }

    private void launch()
    {
        Debug.Log("launched");
        // Turning off kinematic mode hands the arrow to physics so the force below can move it;
        // arrowBack turns kinematic mode back on.
        arrow.GetComponent<Rigidbody2D>().isKinematic = false;
        // The direction is taken from the click position stored at fire time, not from the mouse
        // position when launch finally runs; only its x and y give the direction.
        Vector2 direction = ((Vector2)(curMousePos - arrow.transform.position)).normalized;
        // The force uses Rigidbody2D's default force mode at magnitude 4000 along a unit
        // direction, so the launch speed also depends on the body's mass.
        arrow.GetComponent<Rigidbody2D>().AddForce(direction * 4000);
    }

    public void arrowBack()
    {
        arrow.GetComponent<Rigidbody2D>().isKinematic = true;
        arrow.transform.position = initPos;
        arrow.transform.rotation = new Quaternion(0, 0, 0, 0);
        isMoving = false;
        canClick = true;
        // The lookup is by name on every return, so the scene must hold an object named outOfZone
        // that has an OutOfZone component.
        GameObject.Find("outOfZone").GetComponent<OutOfZone>().canCheck = true;
    }

    public void badShoot()
    {
        // A result of 0 from decreaseLifes ends the game instead of returning the arrow.
        if (lifeHUD.decreaseLifes() == 0)
        {
            Debug.Log("end game bad!");
            CancelInvoke();
            canClick = false;
            // Killing each scarecrow's tween keeps its OnComplete from running, so scarecrows stay
            // where they are when the game ends.
            for (int i = 0; i < obstacleOnStage.Count; i++)
                obstacleOnStage[i].transform.DOKill();
            Destroy(arrow);
            // isEnd makes Update skip aiming and clicks, which would otherwise reach the destroyed
            // arrow.
            isEnd = true;
            die(EndMode.BAD);
            return;
        }

        Debug.Log("bad click");
        sManager.Play(badFXClip);
        arrowBack();
    }

    public void endGameGood()
    {
        Debug.Log("end game good");
        Destroy(arrow);
        for (int i = 0; i < obstacleOnStage.Count; i++)
            obstacleOnStage[i].transform.DOKill();
        CancelInvoke();
        canClick = false;
        isEnd = true;
        die(EndMode.GOOD);
    }

    void Update()
    {
        if(!isEnd)
        {
            if (!isMoving)
            {
                // Despite its name, difference holds the mouse position in world space; the
                // arrow's position is subtracted in the Atan2 call below.
                Vector3 difference =Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Converts to degrees using 3.14 for pi. With the mouse straight above the arrow,
                // Atan2 gives pi/2, which becomes about 90.05.
                float rotZ = Mathf.Atan2(difference.y - arrow.gameObject.transform.position.y, difference.x - arrow.gameObject.transform.position.x) / 3.14f * 180;
                // Shifts the angle so that straight up is about 0; the example above becomes about
                // 0.05.
                rotZ -= 90;
                // Angles outside roughly -53.8 to 52 leave the last rotation in place. For
                // example, a mouse below and to the left gives about -225 and is ignored.
                if (rotZ < 52 && rotZ > -53.8f)
                    arrow.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotZ));
            }
            // Any of the three mouse buttons fires. canClick stays false until arrowBack, so
            // clicks made while the arrow is in flight do nothing.
            if (Input.GetMouseButtonDown(0) && canClick == true || Input.GetMouseButtonDown(1) && canClick == true || Input.GetMouseButtonDown(2) && canClick == true)
            {
                Debug.Log("shoot");
                isMoving = true;
                canClick = false;
                // Stores the click point for launch, which runs only after the 0.1-second
                // pull-back tween completes.
                curMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                arrow.transform.DOMove(backPos.transform.position, 0.1f).SetEase(Ease.Linear).OnComplete(launch);
            }
        }
    }


}
