/*
 * Maps sideways device tilt straight to CrossInput's "Horizontal" axis each frame, with a small
 * dead zone and no calibration or clamp.
 */
using UnityEngine;

public class Accelerometer : MonoBehaviour
{
    void Awake()
    {
    }
    void Update()
    {
        float tilt = Input.acceleration.x;
        // Tilt under 0.03 either way counts as level, so sensor jitter does not steer.
        if (Mathf.Abs(tilt) < 0.03f)
        {
            CrossInput.SetAxis("Horizontal", 0);
            return;
        }
        else
        {
            CrossInput.SetAxis("Horizontal", tilt * 2);
        }
    }
}
