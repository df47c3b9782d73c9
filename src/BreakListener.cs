/*
 * Passes each OnBreak call on to every listener added to onBreak.
 */
using UnityEngine;
using UnityEngine.Events;

public class BreakListener : MonoBehaviour
{
    public UnityEvent onBreak = new UnityEvent();

    public void OnBreak()
    {
        onBreak.Invoke();
    }
}
