/*
 * Declares an empty MonoBehaviour that adds no state or behaviour to its GameObject.
 */
using UnityEngine;

public class IntensityBar : MonoBehaviour {

}
