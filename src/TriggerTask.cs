/*
 * Finishes its objective when anything enters its trigger, first calling Die on the parent's
 * Health when the parent has one; it returns null instead of quest entries.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using System.Collections.Generic;

public class TriggerTask : LevelTask {

    public override IEnumerable<LevelManager.TQuest> GetTasks() {
        return null;
    }

    void OnTriggerEnter() {
        if(transform.parent.GetComponent<Health>()) {
            transform.parent.GetComponent<Health>().Die();
        }
        TaskFinished();
    }

}
