/*
 * Jitters this transform for a short time after Shake is called. Calls reach it through a static
 * instance that the most recently started component sets, and Start begins with a half-unit shake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
    public float shake;
    public Vector3 lpos;
    public static CameraShake instance;
	void Start () {
        instance = this;
        Shake(0.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void LateUpdate()
    {
        
        if (shake > 0)
        {
            Vector3 rr= Random.insideUnitSphere * shake*Time.deltaTime*10;
            // Subtracting last frame's offset keeps the jitter around the resting place, so only
            // the new random offset stays applied.
            transform.Translate(rr-lpos);
            lpos = rr;
            shake -= Time.deltaTime * 1.5f;
            // When the timer runs out, the last offset is undone; a shake of 0.5 lasts 0.5/1.5,
            // about a third of a second.
            if (shake<0)
            {
                transform.Translate(- lpos);
                lpos = Vector3.zero;
            }
        }
    }

    public static void Shake(float d)
    {
        if (!instance)
            return;
        instance.shake = d;
    }
}
