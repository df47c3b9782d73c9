/*
 * A pickup task that reports itself finished and removes its object as soon as anything enters its
 * trigger, described as one quest entry keyed by dropname that reads "Find 1x".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DropTask : LevelTask {
    public string dropname;
    public override IEnumerable<LevelManager.TQuest> GetTasks() {
        var task = new LevelManager.TQuest();
        task.key = dropname;
        task.count = 1;
        task.format = "Find {0}x";
        yield return task;
    }
    public override void Start () {
        base.Start();
    }
    void OnTriggerEnter() {
        TaskFinished();
        Destroy(this.gameObject);
    }
}
