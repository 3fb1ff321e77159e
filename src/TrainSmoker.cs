/*
 * Runs a timed side-scrolling level in which the player puffs smoke from a train to scare birds
 * away. Start tweens the level over 105 seconds and the background over 80, and hooks each bird's
 * trigger. A click or Space in Update starts the hand and chimney animations. The
 * "hand_stefan_down" tween event then sets smoking and reads the intensity bar, and Update emits
 * smoke for two seconds before raising the hand. A bird touched while particles exist or smoking
 * is set flies off and counts. When the level tween completes, doneLevel ends with a win if at
 * least ten birds were counted.
 */
using UnityEngine;
using UnityEngine.Assertions.Must;
using UnityEngine.SceneManagement;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.Interface;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.GameUtil;

public class TrainSmoker : MainGameScript {

    /// <summary>
    /// Range of the particle start speed; smokeIntensity from 0 to 100 maps linearly onto it.
    /// </summary>
    [ReadOnly]
    public float realSmokeMinIntensity = 0.3f;
    [ReadOnly]
    public float realSmokeMaxIntensity = 5;

    public GameObject Level;
    public TweenCallbackHelper hand;
    public TweenCallbackHelper chimney;
    public PolygonCollider2D[] birds;
    public GameObject smokeCollider;
    public ParticleSystem smoke;
    public GameObject intensityBar;
    public GameObject[] killedBirds = new GameObject[10];
    public bool smoking;
    public float smokeIntensity;

    public AudioClip bg;
    public AudioClip birdFX;
    public AudioClip trainFX;
    public AudioClip trainbgFX;

    private float startSmoke;

    private SoundManager sManager;
    private SoundClip birdFXClip;
    private SoundClip trainFXClip;
    private SoundClip trainBgFXClip;
    private SoundClip bgClip;
    private int counter = 0;
    public GameObject bgToMove;
    private bool endLevel = false;


    void Start() {

        SoundManager.reset();
        sManager = SoundManager.getInstance();

        bgClip = sManager.addSound(bg, "BACKGROUND");
        birdFXClip = sManager.addSound(birdFX, "SFX");
        trainFXClip = sManager.addSound(trainFX, "SFX");
        trainBgFXClip = sManager.addSound(trainbgFX, "SFX");


        sManager.getLayerByName("BACKGROUND").Volume *= 0.126f;
        sManager.Play(bgClip).loop = true;
        sManager.Play(trainBgFXClip).loop = true;

        // Replaces the inspector value with every PolygonCollider2D under Level.
        birds = Level.GetComponentsInChildren<PolygonCollider2D>();
        smoke.enableEmission = false;
        hand.TweenEventString += this.HandleTweenEventString;
        chimney.TweenEventString += this.HandleTweenEventString;


        

        Level.transform.DOMove(new Vector3(-293.4f, Level.transform.position.y, 0), 105f, false)
            .SetEase(Ease.Linear)
            .OnComplete(doneLevel);

        bgToMove.transform.DOMove(new Vector3 (-6.45f, bgToMove.transform.position.y, 0), 80f, false)
            .SetEase(Ease.Linear);

        foreach (PolygonCollider2D bird in birds) {

            bird.gameObject.AddComponent<ColliderEventSystem>().TriggerEntered +=HandleTriggerEntered;
            
        }

        // Hidden until the first puff; Update activates it on input.
        smoke.gameObject.SetActive(false);
    }



    void HandleTriggerEntered(ColliderEventSystem trigger, Collider2D other)
    {
        
        Debug.Log(smoke.particleCount);
        // Birds also react while leftover particles are still alive, not only during the
        // two-second puff.
        if (smoke.particleCount > 0 || smoking){
           

            trigger.GetComponent<ChickenBird>().Fly();
            sManager.Play(birdFXClip);
            


            // Only the first ten birds switch off the negative effect on a marker in killedBirds;
            // counter keeps counting past ten.
            if(counter < 10){

            killedBirds[counter].GetComponent<_2dxFX_Negative>().enabled = false;
            } 
            counter++;
            // Disabling the collider makes each bird count at most once.
            trigger.GetComponent<Collider2D>().enabled = false;
            Debug.Log(trigger + "-" + other);
        }


    }

   void HandleTweenEventString(string argument)
   {


        if (argument == "hand_stefan_down") {

            // The bar's y scale times 100; for example, a scale of 0.4 gives an intensity of 40.
            smokeIntensity =  intensityBar.transform.localScale.y * 100;
            smoking = true;
            // Start of the two-second puff timed in Update.
            startSmoke = Time.time;

        }
        
   }

   public void doneLevel(){
       //do the ending

       endLevel = true;

        // Stops the background and intensity bar tweens so the scene freezes while die runs.
        bgToMove.transform.DOKill();
        intensityBar.GetComponent<DOTweenAnimation>().DOKill();

       // Ten or more scared birds win.
       if(counter > 9){
           Debug.Log("endGame good");
           die(1);
       } else{
           Debug.Log("endGame bad");
           die(0);
       }

   }


    void Update() {

        if (!endLevel) {
            
        if (smoking){
            smoke.enableEmission = true;
            smoke.emissionRate = 250;
            // Example: an intensity of 40 gives 40 * (5 - 0.3) / 100 + 0.3 = 2.18.
            float startSpeed = (smokeIntensity)*(realSmokeMaxIntensity - realSmokeMinIntensity)/100 + realSmokeMinIntensity;
            smoke.startSpeed = startSpeed;
                // The collider is scaled to 70% of the speed, so 2.18 gives 1.526 in x and y, and
                // the trigger area grows with intensity.
                smokeCollider.transform.localScale = new Vector3(startSpeed - startSpeed*0.3f, startSpeed - startSpeed*0.3f);

            
               

            // After two seconds the hand goes up and the chimney hides the smoke; smoking stays
            // false until the next hand-down event.
            if (Time.time - startSmoke >= 2) {
                smoking = false;
                hand.GetComponent<Animator>().Play("up_hand");
                chimney.GetComponent<Animator>().Play("ascunde_fum_triunghi");
            }
        }
        else {
            smoke.emissionRate = 0;
        }

        if ( 
            Input.GetMouseButtonDown(0) || 
            Input.GetMouseButtonDown(1) || 
            Input.GetMouseButtonDown(2) ||
            Input.GetKeyDown(KeyCode.Space)
            ){


            // Input during a puff is ignored. smoking is only set later by the tween event, so
            // presses before that event restart the down animations.
            if (!smoking) 
            {
                Debug.Log("Start smoking!");
                sManager.Play(trainFXClip);
                smoke.gameObject.SetActive(true);
                hand.GetComponent<Animator>().Play("down_hand");
                chimney.GetComponent<Animator>().Play("scoate_fum_triunghi");
            }            
        }
        }
    }

 
}
