/*
 * Drives wheels from CrossInput. Update steers the wheels marked Steer and passes every wheel
 * through UpdateWheel, which subclasses can override. Awake must cache the Rigidbody before
 * FixedUpdate reads it.
 */
using UnityEngine;

public class SimpleLand : MonoBehaviour
{
    public Wheel[] wheels;
    public float Torque;
    public float maxSteer = 30;
    [HideInInspector]
    public float speed;
    protected Rigidbody rigidbody;

    public virtual void Awake()
    {
        rigidbody = GetComponent<Rigidbody>();
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        for (int i = 0; i < wheels.Length; i++)
        {
            if (wheels[i].Steer)
                wheels[i].collider.steerAngle = CrossInput.horizontal * maxSteer;
            UpdateWheel(ref wheels[i]);
        }
    }

    public virtual void FixedUpdate()
    {
        // Takes only the velocity along the car's nose and converts m/s to km/h, so 10 m/s gives
        // 36, and reversing gives a negative value.
        speed = Vector3.Dot(rigidbody.velocity, transform.forward) * 3.6f;
    }

    public virtual void UpdateWheel(ref Wheel w)
    {
        Vector3 p;
        Quaternion q;
        w.collider.GetWorldPose(out p, out q);
        w.transform.rotation = q;
        w.transform.position = p;

        float throttle = CrossInput.vertical;
        w.collider.brakeTorque = 0;
        if (throttle != 0)
        {
            w.collider.motorTorque = throttle * Torque;
        }
        else
        {
            // With no throttle, the wheel brakes with 50 times Torque, so a Torque of 600 holds
            // with 30000.
            w.collider.brakeTorque = Torque * 50;
            w.collider.motorTorque = 0;
        }
    }
}
