/*
 * Stores a route of points. Set, run from the inspector context menu, copies the local positions
 * of the children under "Waypoints", or under this transform if that is missing. Start then
 * converts the points to world space once.
 */
using UnityEngine;

public class Waypoints : MonoBehaviour {

	public Vector3[] waypoints;
	private int curr;

	public void Start(){

		for (int i = 0; i < waypoints.Length; i++) {
			waypoints[i] = transform.TransformPoint(waypoints[i]);
		}
	}

	public bool CheckIndex(int index){
		// True once index is past the last point.
		return waypoints.Length <= index;
	}

	public Vector3 GetWay(int index){
		return waypoints [index];
	}

	[ContextMenu("set")]
	public void Set(){
		var t = transform.Find ("Waypoints");
		if (t == null)
						t = transform;
		waypoints = new Vector3[t.childCount];
		for (int i = 0; i < t.childCount; i++) {
			waypoints[i] = t.GetChild(i).localPosition;
		}
	}
}
