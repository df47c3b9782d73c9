/*
 * Extends SimpleLand with a flight mode that EnableAircraft and DisableAirCraft switch. While
 * flying, each physics step adds thrust from the vertical axis, lift that grows with forward
 * speed, drag against velocity, and yaw and pitch torque. During flight the wheels get no motor or
 * brake torque.
 */
using UnityEngine;

public class Aircraft : SimpleLand
{
    const float thrust = 15;
    const float lift = 0.8f;
    const float airDrag = 0.2f;
    bool flying;

    public void EnableAircraft()
    {
        flying = true;
    }

    public void DisableAirCraft()
    {
        flying = false;
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
        if (flying)
        {
            float forwardSpeed = Vector3.Dot(rigidbody.velocity, transform.forward);
            rigidbody.AddForce(transform.forward * CrossInput.vertical * thrust, ForceMode.Acceleration);
            // Lift is forward speed times 0.8, clamped to 0 to 15 m/s². At 10 m/s it gives 8 m/s²,
            // and from 18.75 m/s it caps at 15, which is above gravity. Moving backwards gives no
            // lift.
            rigidbody.AddForce(transform.up * Mathf.Clamp(forwardSpeed * lift, 0, 15), ForceMode.Acceleration);
            rigidbody.AddForce(-rigidbody.velocity * airDrag, ForceMode.Acceleration);
            // Yaw torque is scaled by Time.deltaTime but pitch torque is not, and both scale with
            // mass.
            rigidbody.AddTorque(transform.up * CrossInput.horizontal * Time.deltaTime * rigidbody.mass * 60 + transform.right * CrossInput.GetAxis("Pitch") * rigidbody.mass * 10, ForceMode.Force);
        }
    }

    public override void UpdateWheel(ref Wheel w)
    {
        if (!flying)
            base.UpdateWheel(ref w);
        else
        {
            w.collider.motorTorque = 0;
            w.collider.brakeTorque = 0;
        }
    }
}
