/*
 * Lets the player draw one freehand line, starting with a press on the target or the moving
 * object, and hands the first line that is kept to the mover as its path. A mouse-down creates a
 * DrawLine object. Releasing any mouse button in Update discards too-short lines, stops the rest,
 * and locks further drawing through drewLine. The mover's hit result is passed on unchanged as
 * LevelDone.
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
public class WizzardLines : MonoBehaviour {
    
	public GameObject target;
	public GameObject moving;
	public GameObject arrow;	
	
	private List<GameObject> lineHolder = new List<GameObject>();
	public string layerName = "foreground5";


	private bool drewLine = false;

	void Start(){
		target.GetOrAddComponent<MouseEventSystem> ().MouseEvent += HandleMouseEvent;
		moving.GetOrAddComponent<MouseEventSystem> ().MouseEvent += HandleMouseEvent;
		moving.GetComponent<WizzardMover> ().WizzardHit += HandleWizzardHit;
		// Only a target named "arrow" gets its collider turned on and a shake every 0.6 s, while
		// the separate arrow object is hidden in every other case.
		if (target.name=="arrow") {
			target.gameObject.GetComponent<PolygonCollider2D>().enabled=true;	
			InvokeRepeating("shakeArrow",0f,0.6f);
		}
		else
			arrow.SetActive(false);
	}

	private Vector3 initPos = new Vector3 (-8.16f, -3.97f, 0f);
	void shakeArrow(){
		// Snapping back to initPos before each punch keeps repeated shakes anchored to the same
		// spot.
		target.transform.position=initPos;
		target.transform.DOPunchPosition(new Vector3(-0.3f,-0.3f),0.3f);
	}
	public event UnityAction<bool> LevelDone;



	void HandleWizzardHit (bool success)
	{
		if(LevelDone !=null )
		{
			LevelDone(success);
		}
	}

	void HandleMouseEvent (GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.DOWN) {
			// Once a line has been accepted, further presses create nothing.
			if(!drewLine){
				// Names follow the list size, so the third line is "line2".
				GameObject line = new GameObject("line"+lineHolder.Count);	
				line.AddComponent<DrawLine>();
				line.AddComponent<RendererLayer>().sortingLayer = layerName;
				lineHolder.Add(line);
			}

	

		}


	}



	void Update(){
		if (Input.GetMouseButtonUp (0)||Input.GetMouseButtonUp(1)||Input.GetMouseButtonUp(2)) {
			//remove lines with fewer than 4 points
			if(!drewLine){
				// Short lines are gathered first and removed afterwards, because changing
				// lineHolder inside the foreach would throw.
				List<GameObject> lineToRemove = new List<GameObject>();
				foreach(GameObject line in lineHolder){
					if(line.GetComponent<DrawLine>().colliderPoints.Count <4)
						lineToRemove.Add(line);
					else
						line.GetComponent<DrawLine>().StopDraw();
				}
				while(lineToRemove.Count>0){
					lineHolder.Remove(lineToRemove[0]);		
					Destroy(lineToRemove[0]);
					lineToRemove.RemoveAt(0);
				} 
				if(lineHolder.Count>0 ){ 
					drewLine = true;
					Debug.Log("Line is done!");
					// Only the first surviving line's pointsList becomes the path.
					moving.GetComponent<WizzardMover>().Move(lineHolder[0].GetComponent<DrawLine>().pointsList);
				}
			}
		}
	}

	public void removeAllLines(){
		while(lineHolder.Count>0){
			Destroy(lineHolder[0]);
			lineHolder.RemoveAt(0);
		}
	}
}
