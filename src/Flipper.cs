/*
 * Turns this transform half a turn about its local y axis at speed degrees per second, then rests
 * for fliptime seconds before the next half turn; it starts with a rest after Start.
 */
using UnityEngine;

public class Flipper : MonoBehaviour {
    float time;
    public float fliptime = 1.5f;
    bool flipping = false;
    public float speed = 100;
    float fliprot;
	void Start () {
        time = Time.time;
	}

    void Update ()
    {
        if (flipping)
        {
            float whattoadd = Time.deltaTime * speed;
            // The last step is cut so each flip totals exactly 180 degrees; e.g. at fliprot 178
            // with a 5-degree step, only 2 are added and the rest timer restarts.
            if (fliprot + whattoadd > 180)
            {
                whattoadd = (180 - fliprot);
                flipping = false;
                time = Time.time;
            }
            fliprot += whattoadd;
            transform.Rotate(0, whattoadd,0);
        }
        else if (Time.time - time > fliptime)
        {
            flipping = true;
            fliprot = 0f;
        }
	}
}
