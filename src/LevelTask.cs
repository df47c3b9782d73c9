/*
 * Base for a level's objectives, which reach the LevelManager through static calls. A task reports
 * success with itself, which takes it off the manager's pending list, or fails the whole level.
 * Subclasses that override Start must call base.Start to cache the manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class LevelTask : MonoBehaviour {
    protected LevelManager manager;

    public Sprite icon;
    [System.NonSerialized]
    protected bool running;

    public bool optional;
    public string desc;
    public abstract IEnumerable<LevelManager.TQuest> GetTasks();

    public virtual void Start() {
        manager = LevelManager.instance;
    }

    public void TaskFailed() {
        LevelManager.LevelFailed();
    }

    public void TaskFinished() {
        LevelManager.TaskFinished(this);
    }

}
