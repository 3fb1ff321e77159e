using UnityEngine;
using EduUtils.Visual;
using EduUtils.GameUtil;

/// <summary>
/// Endpoint dot; color decides which circle may be joined, and flowColor tints the line.
/// </summary>
public class FlowCircle : MonoBehaviour
{
    public FlowColor color;

    public GridPoint positionOnGrid;

    public Color flowColor;

    public bool connectedToSibling;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
