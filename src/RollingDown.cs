/*
 * Runs a side-scrolling cart game in which the player jumps the cart or ducks the riders to get
 * past rocks, holes and birds. Start sets up sounds, the background drift and the input handlers,
 * then doGame sets the two ground pieces looping leftward. Each time a ground piece finishes a
 * lap, toTheEnd either schedules a bird or picks new scenery and one obstacle, raising counter.
 * WheelBehavior reports collisions to hitObstacle, which costs a life and lowers counter. The game
 * ends with die(0) when lives reach zero, or with die(1) from Update once counter exceeds 20.
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Visual;
using DG.Tweening;
using EduUtils.Sound;

public class RollingDown: MainGameScript {
    public GameObject   bigBg, movingWithBg, cart,
                        peopleInCart, effect,
                        downBtn, upBtn;
    /// <summary>
    /// Progress score: each obstacle lap and each bird adds one, and each hit that does not end the
    /// game removes one, never going below zero.
    /// </summary>
    public int          counter;
    public GameObject[] birds       = new GameObject[2],
                        grounds     = new GameObject[2],
                        obstacle    = new GameObject[2],
                        wheels      = new GameObject[4];
    /// <summary>
    /// Input gate, cleared while a jump or duck is in progress; katt or katt1 sets it again when
    /// the move finishes.
    /// </summary>
    bool                canClick    = true;

    public AudioClip bg, jumpFX, slideFX, badFX, crowFX;
    public EduUtils.GameUtil.LifeHUD lifeHUD;


    //sound
    bool isEnd = false;
    SoundManager sManager;
    SoundClip jumpFXClip, badFXClip, crowFXClip, slideFXClip, bgClip;

    void Start() {
		SoundManager.reset();

		sManager = SoundManager.getInstance();

		bgClip = sManager.addSound(bg, "BACKGROUND");
		jumpFXClip = sManager.addSound(jumpFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");
		crowFXClip = sManager.addSound(crowFX, "SFX");
		slideFXClip = sManager.addSound(slideFX, "SFX");

		// Scales the background layer's current volume rather than setting an absolute level.
		sManager.getLayerByName("BACKGROUND").Volume *= 0.126f;
		sManager.Play(bgClip).loop = true;

		// Slides the backdrop linearly to x -1.56 over 120 seconds, independent of the ground
		// loop.
		bigBg.transform.DOMove(new Vector3(-1.56f, bigBg.transform.position.y, 0), 120).SetEase(Ease.Linear);

        downBtn.AddComponent<MouseEventSystem>().MouseEvent += goDown;
        upBtn.AddComponent<MouseEventSystem>().MouseEvent += jumpUp;
        
        doGame();
    }
    

    /// <summary>
    /// Jump sequence: rise for 0.2s, wait 1.4s, then fallDown takes 0.2s and katt1 reopens input.
    /// Wheel tweens are paused so the wheels stop spinning in the air.
    /// </summary>
    private void jumpUp(GameObject target, MouseEventType type) {

        if(type == MouseEventType.MOUSE_DOWN && canClick && !isEnd) {
            for(int i = 0; i<wheels.Length; i++)
                wheels[i].transform.DOPause();
            canClick = false;
            cart.transform.DOMove(new Vector3(cart.transform.position.x, -0.28f, 0), 0.2f).SetEase(Ease.Linear);
            cart.transform.DORotate(new Vector3(0, 0, 6), 0.2f).SetEase(Ease.Linear);
			sManager.Play(jumpFXClip);
            // Invoke works by method name, so renaming fallDown silently breaks the landing.
            Invoke("fallDown", 1.4f);
        }
    }

    /// <summary>
    /// Duck sequence: the riders drop 1 unit for 1.6s, then goUp raises them and katt reopens
    /// input.
    /// </summary>
    private void goDown(GameObject target, MouseEventType type) {
        if(type == MouseEventType.MOUSE_DOWN && canClick && !isEnd) {
            canClick = false;
            peopleInCart.transform.DOMove(new Vector3(peopleInCart.transform.position.x, peopleInCart.transform.position.y - 1f, 0), 0.1f).SetEase(Ease.Linear);
			sManager.Play(slideFXClip);
            Invoke("goUp", 1.6f);
        }
    }

    private void doGame() {
        int ran;

        for(int i = 0; i<obstacle.Length; i++) {
            obstacle[i].SetActive(false);
        }

        // The first piece finishes in 3.5s and the second in 6.9s. This staggers their laps so
        // they alternate through toTheEnd.
        grounds[0].transform.DOMove(new Vector3(-19.4f, -2.45f, 0), 3.5f).SetEase(Ease.Linear).OnComplete(
            delegate { toTheEnd(grounds[0]); }
        );

        grounds[1].transform.DOMove(new Vector3(-19.4f, -2.45f, 0), 6.9f).SetEase(Ease.Linear).OnComplete(
            delegate { toTheEnd(grounds[1]); }
        );

        
        Randomizer random = new Randomizer(0, 5);
        ran = random.getRandom();
        movingWithBg.GetComponent<ObjectSequence>().CurrentChildIndex = (uint) ran;
    }

    /// <summary>
    /// Called by WheelBehavior after it has disabled the obstacle's collider.
    /// </summary>
    public void hitObstacle(GameObject obstacle) {
        //--------------------PARTICLE EFFECT
        GameObject effectInstantiated = Instantiate(effect);
        effectInstantiated.transform.position = obstacle.transform.position;
        //--------------------

        if(lifeHUD.decreaseLifes() == 0) {
            Debug.Log("end game bad!");
            isEnd = true;
            canClick = false;

            for(int i = 0; i<wheels.Length; i++) {
                wheels[i].GetComponent<CircleCollider2D>().enabled = false;
                wheels[i].transform.DOKill();
            }

            for(int i = 0; i<birds.Length; i++) {
                birds[i].transform.DOKill();
            }

            peopleInCart.GetComponent<PolygonCollider2D>().enabled = false;
            grounds[0].transform.DOKill();
            grounds[1].transform.DOKill();

            die(0);
        }
        else {
            Debug.Log("bad click");
			sManager.Play(badFXClip);
			// The branch is chosen by object name. For a hole, the cart tilts to -6 after a 0.1s
			// delay and back at 0.26s, so the second tween starts just after the first ends at
			// 0.25s.
			if(obstacle.name == "hole") {
                cart.transform.DORotate(new Vector3(0, 0, -6), 0.15f).SetDelay(0.1f).SetEase(Ease.Linear);
                cart.transform.DORotate(new Vector3(0, 0, 0), 0.15f).SetDelay(0.26f).SetEase(Ease.Linear);
            }
            else if(obstacle.name == "rock") {
                cart.transform.DORotate(new Vector3(0, 0, 3), 0.15f).SetEase(Ease.Linear);
                cart.transform.DORotate(new Vector3(0, 0, 0), 0.15f).SetDelay(0.16f).SetEase(Ease.Linear);
            }

            if(counter > 0) {
                counter--;
            }
        }        
    }
    void toTheEnd(GameObject curGround) {
        // Teleports the piece to the right, off-screen, then re-runs the same 6.9s move. Its
        // OnComplete calls toTheEnd again, so each piece loops forever until DOKill.
        curGround.transform.position = new Vector3(18.45f, -8.05f, 0);
        curGround.transform.DOMove(new Vector3(-19.4f, -2.45f, 0), 6.9f).SetEase(Ease.Linear).OnComplete(
            delegate { toTheEnd(curGround); }
        );

        // The piece named "ground" only schedules a bird 4s into its lap. The other piece carries
        // the scenery and obstacles.
        if(curGround.name == "ground") {
            Invoke("sendBird", 4f);
        }
        else {
            Randomizer random = Randomizer.CreateRandomizer<EduUtils.GameUtil.RandomizerRules.SemiRandom>(0, 5);
            int ran = random.getRandom();
            movingWithBg.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)ran;

            Randomizer obstacleRand = Randomizer.CreateRandomizer<EduUtils.GameUtil.RandomizerRules.SemiRandom>(0, 1);
            int obstacleNr = obstacleRand.getRandom();

            // Hides both obstacles so that exactly one is visible per lap.
            for(int i = 0; i<obstacle.Length; i++) {
				obstacle[i].SetActive(false);
			}

            obstacle[obstacleNr].SetActive(true);
            // Re-enables the collider, because WheelBehavior turns it off after a hit.
            obstacle[obstacleNr].GetComponent<PolygonCollider2D>().enabled = true;

            counter++;
        }    
    }

    void sendBird() {
        int randNr;

        float randomX = Random.Range(0.0f, 1.0f);

        // Even odds: a value up to 0.5 picks bird 0, otherwise bird 1.
        if(randomX <= 0.5f) {
            randNr = 0;
        }
        else {
            randNr = 1;
        }

        // The bird crosses to x -10 in 3.5s, then backBird returns it to x 10 at the same height,
        // ready for the next call.
        birds[randNr].transform.DOMove(new Vector3(-10f, birds[randNr].transform.position.y, 0), 3.5f).SetEase(Ease.Linear).OnComplete(
            delegate { backBird(birds[randNr]); }
        );

        birds[randNr].GetComponent<PolygonCollider2D>().enabled = true;

		sManager.Play(crowFXClip);

        counter++;
    }

    void backBird(GameObject curBird) {
        curBird.transform.position = new Vector3(10, curBird.transform.position.y, 0);
    }

    void goUp() {
        peopleInCart.transform.DOMove(new Vector3(peopleInCart.transform.position.x, peopleInCart.transform.position.y + 1f, 0), 0.1f).SetEase(Ease.Linear).OnComplete(katt);
    }

    /// <summary>
    /// Finishes a duck.
    /// </summary>
    void katt() {
        canClick = true;
    }

    /// <summary>
    /// Finishes a jump landing: it reopens input, resumes the wheel spin, and snaps the cart tilt
    /// back to 0.
    /// </summary>
    void katt1() {
        canClick = true;
        for(int i = 0; i<wheels.Length; i++)
            wheels[i].transform.DOPlay();
        cart.transform.DORotate(new Vector3(0, 0, 0), 0.001f).SetEase(Ease.Linear);
    }

    void fallDown() {
        // Lands the cart at y -1.58 with a -3 tilt. katt1 then straightens the cart.
        cart.transform.DOMove(new Vector3(cart.transform.position.x, -1.58f, 0), 0.2f).SetEase(Ease.Linear).OnComplete(katt1);
        cart.transform.DORotate(new Vector3(0, 0, -3), 0.2f).SetEase(Ease.Linear);
    }


    void Update() {     
        if(canClick && !isEnd) {
            // The arrow keys repeat the button logic, except that the keyboard jump tilts the cart
            // to 8 instead of 6.
            if(Input.GetKeyDown(KeyCode.DownArrow)) {
                canClick = false;
                peopleInCart.transform.DOMove(new Vector3(peopleInCart.transform.position.x, peopleInCart.transform.position.y - 1f, 0), 0.1f).SetEase(Ease.Linear);
                sManager.Play(slideFXClip);
                Invoke("goUp", 1.6f);
            }
            else if(Input.GetKeyDown(KeyCode.UpArrow)) {
                for(int i = 0; i<wheels.Length; i++)
                    wheels[i].transform.DOPause();
                canClick = false;
                cart.transform.DOMove(new Vector3(cart.transform.position.x, -0.28f, 0), 0.2f).SetEase(Ease.Linear);
                cart.transform.DORotate(new Vector3(0, 0, 8), 0.2f).SetEase(Ease.Linear);
				sManager.Play(jumpFXClip);
				Invoke("fallDown", 1.4f);
            }
            
            // Sits inside the canClick check, so the win is detected only while no move is in
            // progress. With counter at 21, the game ends with die(1).
            if(counter > 20) {
                Debug.Log("End game good!!!");
                isEnd = true;
                canClick = false;

                for(int i = 0; i<wheels.Length; i++) {
                    wheels[i].GetComponent<CircleCollider2D>().enabled = false;
                    wheels[i].transform.DOKill();
                }

                for(int i = 0; i<birds.Length; i++) {
                    birds[i].transform.DOKill();
                }

                peopleInCart.GetComponent<PolygonCollider2D>().enabled = false;
                grounds[0].transform.DOKill();
                grounds[1].transform.DOKill();

                die(1);
            }
        }       
    }
}
