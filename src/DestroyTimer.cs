/*
 * Destroys todestroy and this component once time seconds have passed since Start; a time of
 * exactly zero does it at once in Start.
 */
using UnityEngine;

public class DestroyTimer : MonoBehaviour {
    public float time;
    public GameObject todestroy;
    float currtime;
	void Start () {
        if (time == 0)
        {
            Destroy(this);
            Destroy(todestroy);
            return;
        }
        currtime = Time.time;
	}
	
	void Update () {
        // The comparison is strict, so destruction falls on the first frame after the delay has
        // fully passed.
        if (Time.time - currtime > time)
        {
            Destroy(this);
            Destroy(todestroy);
        }
	}
}
