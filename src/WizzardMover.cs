/*
 * Moves the wizard sprite along a drawn path and decides whether the throw succeeded. Start
 * registers the two sound clips and must run before Move or any collision. A trigger with an
 * object named "arrow" or "personajele" plays the good sound and raises WizzardHit(true) after 1.5
 * s. Any other trigger, or reaching the path end, costs a life. When no lives remain, die(0) is
 * called instead of raising the event.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using EduSoft;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Geometry;
using EduUtils.Visual;
using EduUtils.Interface;
using EduUtils.TextUtil;
using EduUtils.Sound;
public class WizzardMover : MainGameScript {
	public ParticleSystemCleaner effect;

	public SpriteRenderer sRenderer;
	public AudioClip goodFX;
	public AudioClip badFX;
	public LifeHUD lifeHUD;
	
	public event UnityAction<bool> WizzardHit;


	/// <summary>
	/// Gives the tween duration from the current position and the last path point.
	/// </summary>
	private TimeCalculator tCalc = new TimeCalculator(Vector3.zero,Vector3.up,0.7f);


	private SoundManager sManager;

	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	public void Start() {
		SoundManager.reset();
		sManager = SoundManager.getInstance();

		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");
	}


	
	public void Move (List<Vector3> points)
	{

		sRenderer.sortingLayerName = "foregorund3";
		// Duration uses the straight distance to the final point rather than the curve length; an
		// empty list would fail at points[points.Count-1].
		transform.DOPath (points.ToArray (), tCalc.calcTime(transform.position, points[points.Count-1]), PathType.CatmullRom, PathMode.TopDown2D, 5).SetEase(Ease.Linear).OnComplete (doneMoving);
	
	}

	/// <summary>
	/// Reaching the end without touching anything counts as a miss and reports at once, with no
	/// particle effect.
	/// </summary>
	private void doneMoving(){
		sRenderer.enabled = false;
		sManager.Play (badFXClip);
		Debug.Log ("Bad end!");
		if (lifeHUD.decreaseLifes () == 0) {
			Debug.Log ("end game bad!");		
			die(0);
		} else {
			Debug.Log("bad click");
			if(WizzardHit!=null){
				WizzardHit(false);
			}

		}
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		// DOKill stops the path without completing it, so doneMoving does not also run.
		transform.DOKill ();
		if (other.gameObject.name=="arrow" || other.gameObject.name=="personajele") {
			sManager.Play (goodFXClip);
			// Disabling the hit collider stops repeat triggers during the 1.5 s delay.
			other.gameObject.GetComponent<PolygonCollider2D>().enabled=false;
			Invoke("hitGood",1.5f);
			return;
		}
		sRenderer.enabled = false;
		effect.gameObject.SetActive (true);
		sManager.Play (badFXClip);
		Debug.Log ("Bad end!");
		if (lifeHUD.decreaseLifes () == 0) {
			Debug.Log ("end game bad!");		
			die(0);
		} else {
			Debug.Log("bad click");
			// On a wrong hit with lives left, the failure is reported once the particle effect
			// finishes.
			effect.ParticleSystemDone += HandleParticleSystemDone;
		}
	}
	void hitGood(){
		if (WizzardHit != null) {
			WizzardHit (true);
		}
	}

	void HandleParticleSystemDone (ParticleSystemEvent target)
	{
		if(WizzardHit !=null)
		{
			WizzardHit(false);
			
		}

	}

}
