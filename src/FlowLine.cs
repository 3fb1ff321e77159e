/*
 * Holds one drawn path as an ordered list of grid points, decides whether each new point may join
 * it, and draws it through a LineRendererPro. addPoint checks adjacency and occupancy and marks
 * cells occupied. When the path reaches another circle of the source's colour, addPoint flags both
 * circles connected and fires CompleteEvent. After GoAway frees the line cells and destroys the
 * renderer, addPoint and Render do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using TheKnightsOfUnity.LineRendererPro;
using EduUtils.GameUtil;
using UnityEngine.Events;

[System.Serializable]
public class FlowLine
{
    private GridRep grid;
    private LineRendererPro line;

    private FlowCell sourceCell;

    public bool shouldRender;

    private bool killed;

    private List<GridPoint> points = new List<GridPoint>();

    public bool canRender{
        get{
            return points.Count >= 2;
        }
    }

    public UnityAction CompleteEvent;

    public FlowLine(GridRep grid, LineRendererPro line, FlowCell sourceCell){
        this.grid = grid;
        this.line = line;
        // The stroke takes its colour from the circle in the source cell, so sourceCell must hold
        // a circle.
        line.gameObject.GetComponent<Renderer>().material.color = sourceCell.child.flowColor;
        this.sourceCell = sourceCell;
    }

    public bool addPoint(GridPoint p){
        Debug.Log("addPoint: " + p);
        if(killed){
            return false;
        }
        FlowCell flowCell = grid[p.x][p.y].GetComponent<FlowCell>();
        // The checks apply only to a cell not already on this path and never to the first point,
        // which is the source circle added by the level.
        if(points.Count > 0 && !points.Contains(p)){ //Lines should NOT be able to occupy the same space
            if(!grid.isNeighbor(p, points[points.Count - 1])){
                Debug.Log("Invalid, not neighbor!");
                return false;
            }
            if(flowCell.occupied){
                if(flowCell.isLine){
                    Debug.Log("Invalid, already has line!");
                    return false;
                }
                if(flowCell.child.color != sourceCell.child.color || flowCell == sourceCell){
                    Debug.Log("Target circle different color or same as source!");
                    return false;
                }
            }
        }

        Debug.Log("Adding: " + p.ToString());

        points.Add(p);
        shouldRender = true;

        // Runs before occupied is set below, so a newly entered empty cell, still unoccupied here,
        // cannot count as a target; a circle cell counts only if its occupied flag was already
        // set.
        if(flowCell.occupied && !flowCell.isLine && flowCell.child.color == sourceCell.child.color && flowCell != sourceCell){ //if its the same circle and also still not a line, and also not the source (possible?)
            flowCell.child.connectedToSibling = true;
            sourceCell.child.connectedToSibling = true;
            if(CompleteEvent != null){
                CompleteEvent();
            }
        }
        // From here an empty cell is occupied with no circle child, which FlowCell reports as a
        // line cell and which blocks other paths.
        flowCell.occupied = true;
        return true;
    }

    public void Render(){
        if(killed){
            return;
        }
        // The renderer's points are cleared first; with fewer than two points nothing is rebuilt
        // and shouldRender stays set, so the line stays empty until a second point arrives.
        if(shouldRender){
            line.linePoints.Clear();
            line.SetDirty();
            if(canRender){
                List<LineRendererPro.LinePoint> parsedPoints = new List<LineRendererPro.LinePoint>();

                for(var i=0; i<points.Count;i++){
                    GridPoint p = points[i];
                    LineRendererPro.LinePoint point = convertPoint(p);
                    //middle points
                    if(i>0 && i<points.Count-1) {

                        GridPoint pPrev = points[i - 1];
                        GridPoint pNext = points[i + 1];

                        // When the next point has a different x and the previous shares this x,
                        // the corner shifts in z, the amount chosen by whether the previous y is
                        // lower and whether the next x is lower or higher; for (2,1),(2,2),(1,2)
                        // the middle point gets z += 0.42.
                        if(pNext.x != p.x)
                        {
                            if(pPrev.y < p.y)//left to right
                            {

                                if(pPrev.x == p.x && pNext.x < p.x) //up
                                {
                                    Debug.Log("Found corner going up (left to right)!");
                                    point.position.z += 0.42f;
                                }

                                if (pPrev.x == p.x && pNext.x > p.x) //down
                                {
                                    Debug.Log("Found corner going down(left to right)!");
                                    point.position.z -= 0.32f;
                                }

                            }

                            else //right to left
                            {

                                if (pPrev.x == p.x && pNext.x < p.x) //up
                                {
                                    Debug.Log("Found corner going up (right to left)!");
                                    point.position.z += 0.19f;
                                }

                                if (pPrev.x == p.x && pNext.x > p.x) //down
                                {
                                    Debug.Log("Found corner going down(right to left)!");
                                    point.position.z -= 0.21f;
                                }

                            }
                        }

                        else if (pNext.y != p.y)//means that next is the z, but this one is the y
                        {
                            // Here the next point shares this x but not this y, so the shift is in
                            // x, the amount chosen by whether the previous x is lower and whether
                            // the next y is lower or higher.
                            if(pPrev.x < p.x) //up
                            {
                                if (p.y > pNext.y) //going down
                                {
                                    //left
                                    point.position.x -= 0.22f;

                                    Debug.Log("going down and to left");
                                }

                                else
                                {
                                    //right
                                    point.position.x += 0.16f;

                                    Debug.Log("going down and to right; puppy=cute and sleeping!");
                                }

                            }

                            else
                            {
                                if (p.y > pNext.y) //going down
                                {
                                    //left
                                    point.position.x -= 0.3f;

                                    Debug.Log("going up and to left");
                                }

                                else
                                {
                                    //right
                                    point.position.x += 0.43f;

                                    Debug.Log("going up and to right; puppy=cute and sleeping!");
                                }
                            }
                        }

                    }

                    parsedPoints.Add(point);
                }
                line.linePoints = parsedPoints;
                line.SetDirty();
                shouldRender = false;
                line.SetDirty();
            }
        }
    }

    public void GoAway(){
        killed = true;
        // Only line cells are freed; circle cells keep occupied set so they still count as circles
        // for later lines.
        foreach(GridPoint point in points){
            FlowCell cell = grid[point.x][point.y].GetComponent<FlowCell>();
            if(cell.isLine){
                cell.occupied = false;
            }
        }
        GameObject.DestroyImmediate(line.gameObject);
    }

    private LineRendererPro.LinePoint convertPoint(GridPoint point){
        var worldPos = grid[point.x][point.y].transform.position;
        // The cell's world x and y become the point's x and z with y zero, laying the path in the
        // renderer's x-z plane; width, colour and rounding are the same for every point.
        var localPos = new Vector3(worldPos.x, 0, worldPos.y);
        return new LineRendererPro.LinePoint{
            position = localPos,
            width = 0.3f,
            color = Color.red,
            rounded = 5
        };
    }
}
