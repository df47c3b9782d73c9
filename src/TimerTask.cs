/*
 * Counts a level's time limit down each frame and fails the level once it drops below zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimerTask : LevelTask {

    public float time = 5f;

    public override void Start() {
        base.Start();
        LevelManager.instance.EnableTimer(time);
        // Finishing at once takes this task off the pending list, so completion rests on the other
        // tasks while the countdown can still fail the level.
        TaskFinished();
    }

    void Update() {
        time -= Time.deltaTime;
        LevelManager.instance.SetTimer(time);
        if(time < 0) {
            TaskFailed();
            // This removes only the component, which stops further Update calls.
            Destroy(this);
        }
    }

    public override IEnumerable<LevelManager.TQuest> GetTasks() {
        var task = new LevelManager.TQuest();
        task.key = "time";
        // The cast truncates, so 5.9 seconds shows as 5.
        task.count = (int)time;
        task.format = "in {0} seconds";
        yield return task;
    }
}
