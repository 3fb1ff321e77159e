/*
 * Steers a top-down character toward the mouse. Each frame it faces the cursor and moves forward
 * at speed. It stops within 0.3 units of the cursor and moves again only once the cursor is more
 * than 0.6 units away. Touching a collider named turn or castle freezes it, spawns a particle
 * effect and plays a sound. When that effect reports done, LevelDone is raised, which
 * LabirintLevelManager listens to.
 */
using System;
using UnityEngine;
using EduUtils.Events;
using UnityEngine.Events;
using EduUtils.Sound;
using EduUtils.Visual;


public class TopDownCharacterControler : MonoBehaviour
{
    public float speed = 1.2f;
    public ParticleSystemCleaner goodEffect;
    public AudioClip goodFX;

    private Rigidbody2D body;
    private Camera cam;
    private Animator anim;
    private Boolean stoped = false;

    private SoundManager sManager;
    private SoundClip goodFXClip;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFX, "SFX");

        anim = GetComponentInChildren<Animator>();
        cam = Camera.main;
        body = GetComponent<Rigidbody2D>();
    }

    public event UnityAction LevelDone;

    Boolean done = false;

	
    void Update()
    {
        if (done)
        {
            return;
        }

        Vector3 mouseCoords = cam.ScreenToWorldPoint(Input.mousePosition);
        // Zeroing z keeps the distance and facing in the 2D plane instead of measuring to the
        // camera's depth.
        mouseCoords.z = 0;

        var distanceToMouse = Vector3.Distance(transform.position, mouseCoords);

        // The 0.3 stop radius and the 0.6 restart radius form a band. Between them the character
        // keeps its current state, so it does not jitter around the cursor.
        if (distanceToMouse < .3f && !this.stoped)
        {
            this.stoped = true;            
            body.velocity = Vector2.zero;
            anim.speed = 0;
            body.Sleep();
        }

        if (!this.stoped)
        {
            anim.speed = 1;
            LookAtCoord(mouseCoords);
            // TransformVector(up) is the local up axis in world space, so movement follows the
            // facing set by LookAtCoord; the vector's length also includes the transform's scale.
            body.velocity = gameObject.transform.TransformVector(Vector3.up) * speed;
        }
        else{
            if (distanceToMouse > .6f){
                this.stoped = false;
            }
            body.WakeUp();
        }

    }

    public void LookAtObject(GameObject obj)
    {
        LookAtCoord(obj.transform.position);
    }

    public void LookAtCoord(Vector3 targetCoord)
    {
        Vector3 dir = targetCoord - transform.position;
        dir.Normalize();
        float angleInDegrees = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        // Subtracting 90 points the body's local up axis at the target. For a target to the right,
        // atan2 gives 0 and the rotation becomes -90.
        body.rotation = angleInDegrees - 90;
    }

    public void OnCollisionEnter2D(Collision2D col)
    {
        // Matching is by collider name only, so any object named turn or castle finishes the
        // level.
        if (col.collider.name == "turn" || col.collider.name == "castle")
        {
            GameObject effect = Instantiate(this.goodEffect.gameObject, col.collider.transform.position, new Quaternion());
            // LevelDone is raised from the effect's done callback, so the switch to the next level
            // waits for the effect to finish.
            effect.GetComponent<ParticleSystemCleaner>().ParticleSystemDone += HandleParticleSystemDone;			
			
			
            sManager.Play(goodFXClip);

            anim.speed = 0;
            body.Sleep();
            
            // done blocks all further steering in Update, and nothing in this class clears it.
            done = true;
        }
    }

    private void HandleParticleSystemDone(ParticleSystemEvent target)
    {
        Debug.Log("level is done!");
        if (this.LevelDone != null)
        {
            this.LevelDone();
        }
    }
}
