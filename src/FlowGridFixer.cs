using UnityEngine;
using EduUtils.GameUtil;

/// <summary>
/// ExecuteInEditMode runs Start in the editor as well.
/// </summary>
[ExecuteInEditMode]
public class FlowGridFixer : MonoBehaviour
{
    public GridRep targetGrid;

    // Start is called before the first frame update
    void Start()
    {
    }
}
