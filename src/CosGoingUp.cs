/*
 * Runs a climb game: holding Space or any mouse button raises cos each frame while two birds cross
 * the screen, and each hit costs a life. Update drives the climb, the progress bar and the end of
 * the line, and ends the round well above y = 107.3. The birds go back and forth through
 * sendBirdRight and sendBirdLeft until DOKill stops them. CosHitBox's trigger calls hitCos, which
 * hides one fish per hit and turns the collider off for 1.5 s.
 */
using DG.Tweening;
using EduUtils.Data;
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class CosGoingUp :MainGameScript
{
    public GameObject linePos;
    public LineRenderer endLine;
    public ScalingBar bar;
    public GameObject[] fish = new GameObject[5];
    public GameObject cos;
    public GameObject cosColl;
    public GameObject bird0;
    public GameObject bird1;
    public GameObject effect;
    public AudioClip bg;
    public AudioClip goodEndFX;
    public AudioClip badFX;
    public EduUtils.GameUtil.LifeHUD lifeHUD;

    private bool isEnd;
    /// <summary>
    /// Counts hits taken so far and indexes the next fish to hide.
    /// </summary>
    private int counter = 0;

    private SoundManager sManager;
    private SoundClip goodEndFXClip;
    private SoundClip badFXClip;
    private SoundClip bgClip;

    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodEndFXClip = sManager.addSound(goodEndFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        sManager.getLayerByName("BACKGROUND").Volume *= 0.126f;

        sManager.Play(bgClip).loop = true;

        // bird0 flies left to x = -10.5 in 5 s and bird1 flies right to x = 10.5 after a 2 s
        // delay, so the two are out of step; each completion hands the bird to the method for the
        // opposite direction.
        bird0.transform.DOMove(new Vector3(-10.5f, bird0.transform.position.y, 0), 5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            sendBirdRight(bird0);
        });

        bird1.transform.DOMove(new Vector3(10.5f, bird1.transform.position.y, 0),5f).SetEase(Ease.Linear).OnComplete(()=>
        {
            sendBirdLeft(bird1);
        }).SetDelay(2f);
    }
    private void sendBirdRight(GameObject curBird)
    {
        curBird.transform.rotation = new Quaternion(0f, 180, 0f, 0);
        // Each pass puts the bird at a new height from 2 below to 6 above cos (Range(0, 8) minus
        // 2), so the birds follow the climb.
        curBird.transform.position = new Vector3(curBird.transform.position.x, cos.transform.position.y + UnityEngine.Random.Range(0f,8f) - 2f,0);
        curBird.transform.DOMove(new Vector3(10.5f, curBird.transform.position.y, 0), 5f).SetEase(Ease.Linear).
                OnComplete(() =>
                {
                    sendBirdLeft(curBird);
                });
    }

    private void sendBirdLeft(GameObject curBird)
    {
        curBird.transform.rotation = new Quaternion(0f, 0f, 0f, 0);
        curBird.transform.position = new Vector3(curBird.transform.position.x, cos.transform.position.y + UnityEngine.Random.Range(0f, 8f) - 2f, 0);
        curBird.transform.DOMove(new Vector3(-10.5f, curBird.transform.position.y, 0), 5f).SetEase(Ease.Linear).
        OnComplete(() =>
        {
            sendBirdRight(curBird);
        });
    }
    public void hitCos()
    {
        Debug.Log("hit");
        GameObject curEffect = Instantiate(effect);
        curEffect.transform.position = fish[counter].transform.position;
        fish[counter].SetActive(false);
        counter++;
        if(lifeHUD.decreaseLifes() == 0)
        {
            Debug.Log("end game bad!");
            isEnd = true;
            bird0.transform.DOKill();
            bird1.transform.DOKill();
            // With the collider off, no further trigger can reach hitCos after the round has
            // ended.
            cosColl.GetComponent<PolygonCollider2D>().enabled = false;
            die(classes.Score_Type.BAD);
        }
        else
        {
            Debug.Log("bad click");
            sManager.Play(badFXClip);
            cosColl.GetComponent<PolygonCollider2D>().enabled = false;
            // The collider stays off for 1.5 s so that one touch cannot count as several hits;
            // colBack turns it on again.
            Invoke("colBack", 1.5f);
        }
    }
    private void colBack()
    {
        cosColl.GetComponent<PolygonCollider2D>().enabled = true;
    }
    private void endGame()
    {
        die(classes.Score_Type.GOOD);
    }
    // Update is called once per frame
    void Update()
    {
        // Maps cos's height to a percent: y = 2.53 gives 0, and the win height 107.3 gives (107.3
        // - 2.53) * 100 / 104.768105, about 100.
        bar.precentage = (cos.transform.position.y - 2.53f) * 100 / 104.768105f;
        endLine.SetPosition(1, linePos.transform.position);
        // Holding any of the four inputs raises cos by 0.025 per frame, so the climb speed follows
        // the frame rate; isEnd blocks it after either end.
        if(Input.GetKey(KeyCode.Space) && isEnd==false || Input.GetMouseButton(0) && isEnd== false || Input.GetMouseButton(1) && isEnd == false ||
        Input.GetMouseButton(2) && isEnd == false)
        {
            cos.transform.position = new Vector3(cos.transform.position.x, cos.transform.position.y + 0.025f,0);
            if(cos.transform.position.y > 107.3f)
            {
                Debug.Log("END GAME GOOD");
                cosColl.GetComponent<PolygonCollider2D>().enabled = false;
                isEnd = true;
                sManager.Play(goodEndFXClip);
                // The birds are stopped and hidden before endGame runs 1.5 s later, so no hit can
                // land during the good end.
                bird0.transform.DOKill();
                bird1.transform.DOKill();
                bird0.SetActive(false);
                bird1.SetActive(false);
                Invoke("endGame", 1.5f);
            }

        }
    }
}
