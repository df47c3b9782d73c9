/*
 * Pushes the parent Rigidbody upward while this object is below the height of the first WaterLevel
 * found at Start, or below 0 if there is none.
 */
using UnityEngine;

public class Buoyancy : MonoBehaviour
{
    public float denscale = 1;
    Rigidbody body;
    float level;

    public void Start()
    {
        body = GetComponentInParent<Rigidbody>();
        WaterLevel water = FindObjectOfType<WaterLevel>();
        level = water ? water.level : 0;
    }

    void FixedUpdate()
    {
        float depth = level - transform.position.y;
        if (depth <= 0 || !body)
            return;
        // The push is twice gravity times denscale, scaled by depth up to 1 m. The second force
        // removes vertical velocity, which damps bobbing.
        body.AddForce(-Physics.gravity * 2 * denscale * Mathf.Clamp01(depth), ForceMode.Acceleration);
        body.AddForce(Vector3.up * -body.velocity.y, ForceMode.Acceleration);
    }
}
