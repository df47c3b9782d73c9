/*
 * Turns this object to face the same way as the main camera every frame. When newf is set, it also
 * raises its local height by scale times the target's world height, capped at maxy.
 */
using UnityEngine;

public class CopyForward : MonoBehaviour {

    public Transform target;
    public bool newf;
    public float maxy;
  public float scale=0.3f;
    Vector3 pos;
	void Start () {
        pos = transform.localPosition;
        // This turns maxy from an offset into an absolute local height, e.g. start y 1 with maxy 2
        // caps the height at 3.
        maxy = transform.localPosition.y + maxy;
	}
	
    Vector3 tmp;
	void LateUpdate () {
        transform.rotation = Camera.main.transform.rotation;
        if (newf)
        {
            tmp = pos;
           // With scale 0.3 and target y 5, the object sits 1.5 above its starting local height.
           tmp.y=pos.y+ scale * target.position.y;
           tmp.y = Mathf.Min(tmp.y, maxy);
            transform.localPosition =tmp;
        }
	}
}
