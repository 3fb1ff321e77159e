/*
 * Runs one puzzle level. It hooks mouse events on every grid cell and turns a press on an unjoined
 * circle into a new FlowLine. It extends that line as the pointer enters cells, and drops it when
 * a step is refused or the button is released before it reaches its sibling. Lines report
 * completion back here. Once every circle is connected and LevelDone has a subscriber, the event
 * is raised after a short delay, while Update redraws all lines each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using TheKnightsOfUnity.LineRendererPro;
using EduUtils.Events;
using EduUtils.GameUtil;
using UnityEngine.Events;
using EduUtils.Sound;

public class FlowLevel : MonoBehaviour
{
    public event UnityAction<bool> LevelDone;

    public FlowCircle[] circles;

    public GridRep grid;

    public List<FlowLine> lines = new List<FlowLine>();

    public LineRendererPro linePrefab;

    public bool _drawing;

    public bool drawing{
        get{
            return _drawing;
        }

        set{
            _drawing = value;
        }
    }

    public AudioClip goodFX;
    public AudioClip doneLineFX;

    private SoundManager sManager;

    private SoundClip goodFXClip;
    private SoundClip doneLineFXClip;


    private FlowLine currentLine;

    private bool canClick = true;

    private List<GridPoint> pointsToRender;

    public GameObject effect;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();


        goodFXClip = sManager.addSound(goodFX, "SFX");
        doneLineFXClip = sManager.addSound(doneLineFX, "SFX");

        // Collected from the level's own children; lineIsComplete treats the level as solved only
        // when every one of these reports connectedToSibling.
        circles = this.gameObject.GetComponentsInChildren<FlowCircle>();

        foreach(GameObject cell in grid){
            cell.GetOrAddComponent<MouseEventSystem>().MouseEvent += cellMouseEvent;
        }


        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
    }

    private void cellMouseEvent(GameObject go, MouseEventType type){
        FlowCell flowCell = go.GetComponent<FlowCell>();
        if(flowCell == null){
            throw new System.Exception("Could not fetch cell!");
        }

        // A press starts a line only when none is in progress and the cell holds a circle not yet
        // joined; the first point is the pressed circle's own cell, so later points must neighbour
        // it.
        if(type == MouseEventType.DOWN && !drawing){
            if(flowCell.isCircle){
                if(!flowCell.child.connectedToSibling){
                    Debug.Log("DOWN");
                    drawing = true;
                    currentLine = new FlowLine(grid, Instantiate(linePrefab), flowCell);
                    currentLine.CompleteEvent += lineIsComplete;
                    lines.Add(currentLine);
                    currentLine.addPoint(grid.getPositionOfDirectChild(go));
                }
            }
        } else if(type == MouseEventType.ENTER && drawing){
            Debug.Log("ENTER");
            // A refused step discards the whole line and frees its cells rather than trimming it
            // back.
            var success = currentLine.addPoint(grid.getPositionOfDirectChild(go));
            if(!success){
                //sever line
                lines.Remove(currentLine);
                currentLine.GoAway();
                currentLine = null;
                drawing = false;
            }
        }
    }

    private void lineIsComplete(){
        // Clearing drawing here stops further ENTER events from extending this line and keeps the
        // mouse-up check in Update from discarding it, so a completed line stays.
        drawing = false;
        sManager.Play(doneLineFXClip);

        foreach(FlowCircle c in circles) {
            if(!c.connectedToSibling) {
                return;
            }
        }

        if(LevelDone != null) {
            sManager.Play(goodFXClip);

            GameObject clickEffect = Instantiate(effect);
            clickEffect.transform.position = new Vector3(0, 1, -1);


            canClick = false;
            // Invoke finds the method by its name string, so renaming nextLvl breaks the
            // transition; the cleared canClick stops Update from reacting to releases during the
            // delay.
            Invoke("nextLvl", 1.5f);
        }
    }

    private void nextLvl()
    {
        LevelDone.Invoke(true);
    }

    // Update is called once per frame
    void Update()
    {
        
        foreach(FlowLine line in lines) {
            line.Render();
        }

        if (canClick)
        {
            // Releasing any mouse button mid-drawing discards the unfinished line, since a
            // finished one would already have cleared drawing.
            if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(2))
            {
                if (drawing)
                {
                    lines.Remove(currentLine);
                    currentLine.GoAway();
                    currentLine = null;
                    drawing = false;
                }
            }
        }
    }

    /// <summary>
    /// Called by the level manager before the level is destroyed, because line renderers are
    /// instantiated without a parent and would otherwise outlive it.
    /// </summary>
    public void removeAllLines(){
        foreach(FlowLine line in lines){
            line.GoAway();
        }
    }
}
