/*
 * Moves its trigger along a Waypoints path, starting at index 0. Each entry advances the index,
 * and the task finishes when waypoint.CheckIndex accepts the new index; otherwise the trigger
 * jumps to the next point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaypointTask : LevelTask {
    public Waypoints waypoint;

    int curr = 0;
    public override void Start() {
        base.Start();
        transform.position = waypoint.GetWay(curr);
    }
	// Update is called once per frame
	void Update () {
	
	}
    public override IEnumerable<LevelManager.TQuest> GetTasks() {
        return null;
    }

    void OnTriggerEnter() {
        curr++;
        if(waypoint.CheckIndex(curr)) {
            TaskFinished();
            return;
        }
        transform.position = waypoint.GetWay(curr);
    }
}
