/*
 * Shows and hides one navigation page by playing its child XTweener animations forward or in
 * reverse. Fade also stops child particle emission and deactivates the page two seconds later.
 * Calling Animate before then cancels the pending deactivation, so a page reopened quickly stays
 * visible.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class NavigationObject : MonoBehaviour {
    public string key;
    [HideInInspector]
    public NavigationObject previous;
   private XTweener[] tweeners;

    void Awake() {
        tweeners = GetComponentsInChildren<XTweener>();
    }
    // Use this for initialization
    void Start() {
    }
    bool canceldisable = false;
    public void Fade() {
        foreach(var t in tweeners) {
            t.resetAndPlayOnEnable = false;
            t.PlayReverse();
            t.SetActive(true);
        }
        var w=GetComponentsInChildren<UnscaledTimeParticle>();
        foreach(var item in w) {
            item.DisableEmit();
        }

        canceldisable = false;
        StartCoroutine(disable());
    }

    public IEnumerator disable() {
        // WaitForSeconds uses scaled time, so with a zero time scale the page stays active.
        yield return new WaitForSeconds(2);
        if(!canceldisable) {
            gameObject.SetActive(false);
        }
    }
    public void Animate() {
        canceldisable = true;
        foreach(var t in tweeners) {
            t.resetAndPlayOnEnable = false;
            t.PlayForward();
            t.SetActive(true);
        }
    }
}
