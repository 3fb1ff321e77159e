/*
 * Classifies a grid cell from its occupied flag and any FlowCircle beneath it: occupied with a
 * circle is a circle cell, occupied without one is a line cell, unoccupied is neither.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.Graphics;

public class FlowCell : MonoBehaviour
{
    public bool occupied;

    public FlowCircle child{
        get{
            return gameObject.GetComponentInChildren<FlowCircle>();
        }
    }

    public bool isLine{
        get{

            if(!occupied){
                return false;
            }

            if(child == null)
            {
                return true;
            }

            return false;
        }
    }

    public bool isCircle{
        get{
            if(!occupied){
                return false;
            }

            if(child != null)
            {
                return true;
            }

            return false;
        }
    }
}
