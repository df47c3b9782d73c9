/*
 * Holds a list of level vectors filled in from the inspector; it has no behavior of its own.
 */
using UnityEngine;

public class WindLevel : MonoBehaviour {

	public Vector3[] levels;
}
