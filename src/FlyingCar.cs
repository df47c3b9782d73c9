/*
 * Extends the SimpleLand vehicle with a flying mode in which the wheels fold sideways and act as
 * thrusters. GUI messages "setwings" and "reversegear" switch mode and direction. setwings sets a
 * target fold angle that Update eases toward while the gear sound plays, and changing stays on
 * until the motion settles. FixedUpdate computes speed and throttle and, while flying or folding,
 * adds sideways damping and one force per wheel. UpdateWheel poses each wheel mesh with the fold,
 * attitude correction and steering, and sets motor or brake torque from the same throttle.
 */
using UnityEngine;
using System;

public class FlyingCar : SimpleLand
{
    bool ggg = true;
    int gear = 1;
    /// <summary>
    /// Current fold angle in degrees, eased toward twheelangle with wheelvel as the SmoothDamp
    /// velocity.
    /// </summary>
    float wheelangle;
    float twheelangle;
    float wheelvel;

    public AudioSource gears;
    public AudioSource charge;
    bool changing;
    bool flying;
    public float angle = 45;
    /// <summary>
    /// Pitch axis sampled in Update, used by UpdateWheel to yaw the wheel meshes.
    /// </summary>
    float smoothv;
    /// <summary>
    /// angular and vectorel hold local-space angular velocity and normalized local velocity;
    /// FixedUpdate refreshes them only while flying or folding, and UpdateWheel reads them in that
    /// same mode.
    /// </summary>
    Vector3 angular;
    Vector3 vectorel;
    float throttle;
    public bool savecolor;
    bool reverse;

    void reversegear(object[] v)
    {

        // Expects a bool in v[0]; true sets gear to -1 and makes ground throttle follow the
        // inverted vertical axis.
        bool r = (bool)v[0];
        gear = r ? -1 : 1;
        reverse = r;
    }
    void setwings(object[] v)
    {
        // Expects a bool in v[0]; true folds the wheels to angle and false folds them back to 0.
        bool fly = (bool)v[0];
        if (fly)
        {
            twheelangle = angle;
        }
        else
        {
            twheelangle = 0;
        }
        flying = fly;
        changing = true;
        if (gears)
        {
            gears.Play();
            // The gear sound starts silent; Update raises its volume with the fold speed.
            gears.volume = 0;
        }
        if (flying && charge)
        {
            charge.Play();
        }
    }

    public override void Awake()
    {
        base.Awake();
        RegisterEvents();
        // With savecolor set and a stored "Color" spec, repaints every CarPaint child. The second
        // slot is repainted only on parts with ikirenk set, and only when "Color2" is not "-1".
        if (savecolor)
        {
            if (GameData.GetCarSpec("Color", string.Empty) != string.Empty)
            {
                CarPaint[] c = GetComponentsInChildren<CarPaint>();
                foreach (CarPaint ck in c)
                {
                    if (!GameData.GetCarSpec("Color", "-1").Equals("-1"))
                        ck.SetColor(new object[] { Utility.Parsecolor(new Color(), GameData.GetCarSpec("Color", "0,0.7,0.4")) });
                    if (ck.ikirenk && !GameData.GetCarSpec("Color2", "-1").Equals("-1"))
                        ck.SetColor2(new object[] { Utility.Parsecolor(new Color(), GameData.GetCarSpec("Color2", "0,0.7,0.4")) });
                }
            }
        }
    }

    public void RegisterEvents()
    {
        GameGUI.RegisterPAdd("setwings", setwings);
        // Each registration also puts the car back into ground mode, so the wheels settle to 0
        // with the gear sound playing.
        setwings(new object[] { false });
        GameGUI.RegisterPAdd("reversegear", reversegear);

    }
    void OnLevelWasLoaded(int level)
    {
        RegisterEvents();
    }
    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();

        // Charge pitch rises with speed in km/h: 0.7 at rest, 1.1 at 100.
        if (charge)
            if (charge.isPlaying)
                charge.pitch = 0.7f + speed / 250f;
        if (changing)
        {
            // SmoothDamp with a one-second smooth time; the gear volume follows the fold speed,
            // and changing ends once that speed drops below 0.1 degrees per second.
            wheelangle = Mathf.SmoothDamp(wheelangle, twheelangle, ref wheelvel, 1);
            float abs = Mathf.Abs(wheelvel);
            if (gears)
                gears.volume = abs * 0.1f;
            if (abs < 0.1f)
            {
                changing = false;
                if (gears)
                    gears.Stop();
                print("done");
                if (!flying)
                {
                    if (charge)
                    {
                        charge.Stop();
                    }
                }
            }
        }
        smoothv = CrossInput.GetAxis("Pitch");
    }

    public override void FixedUpdate()
    {
        Vector3 forward = transform.forward;
        forward.y = 0;
        // The velocity is taken along the flattened forward direction, so speed is negative when
        // moving backward; above 50, each step renews a light camera shake.
        speed = Vector3.Dot(rigidbody.velocity, forward.normalized) * 3.6f;//3,6 for speed in km;
        if (speed > 50)
            CameraShake.Shake(0.05f);
        float forang = CrossInput.vertical;
        // In flight, throttle starts at 0.2 as a hover bias and gains 0.9 when input is not
        // negative and the car is sinking; e.g. input 0 while falling gives 1.1, which is then
        // clamped to 1.
        if (flying)
        {
            throttle = 0.2f;
            throttle += forang;
            if (forang >= 0)
            {
                if (rigidbody.velocity.y < 0)
                {
                    throttle += 0.9f;
                }
            }
        }
        else
        {
            throttle = reverse ? -forang : forang;
        }
        throttle = Mathf.Clamp(throttle, -0.3f, 1);
        // gear follows the sign of the clamped throttle, so the -1 from reversegear lasts only
        // while throttle is negative; Mathf.Sign gives 1 for zero.
        gear = (int)Mathf.Sign(throttle);
        if (flying || changing)
        {

            angular = transform.InverseTransformVector(rigidbody.angularVelocity);

            //vertical variables
            vectorel = transform.InverseTransformVector(rigidbody.velocity);

            float vconst = 0.5f;
            // Pushes against sideways local velocity at half its value as an acceleration, damping
            // drift.
            rigidbody.AddForce(transform.right * -vectorel.x * vconst, ForceMode.Acceleration);
            vectorel.Normalize();
            foreach (Wheel w in wheels)
            {
                angular = transform.InverseTransformVector(rigidbody.angularVelocity);
                // Each wheel pushes along its own right axis, times the sign of its local x so
                // that the two sides mirror each other; the force scales with mass, throttle and
                // the w.force set in UpdateWheel.
                rigidbody.AddForceAtPosition(w.transform.right * Mathf.Sign(w.transform.localPosition.x) * rigidbody.mass * 6 * throttle * w.force, w.transform.position);
            }

        }
    }

    override public void UpdateWheel(ref Wheel w)
    {
        if (flying || changing)
        {
            Vector3 p = w.collider.transform.position;
            Quaternion q;
            w.collider.GetWorldPose(out p, out q);
            w.transform.rotation = q;
            w.transform.position = p;

            //for steering    
            int sign = (int)Mathf.Sign(w.transform.localPosition.x);

            int forwardback = (int)Mathf.Sign(w.transform.localPosition.z);

            float zangle = sign * wheelangle;

            // angll mixes nose pitch, pitch rate and forward velocity into one attitude error;
            // front and rear wheels tilt in opposite directions to correct it, and the tilt flips
            // with gear.
            float angll = transform.forward.y - angular.x * 0.8f + vectorel.z * 0.1f;
            zangle += (angll + CrossInput.GetAxis("Pitch") * 1.5f) * -forwardback * sign * 3 * gear;
            // The roll error (height of the right axis plus roll rate) tilts all wheels together,
            // 10 degrees per unit.
            zangle += (transform.right.y + angular.z * 0.1f) * -10 * gear;

            w.force = 1;
            // When the roll error exceeds 0.3 and points toward this wheel's side, that wheel's
            // thrust is halved; e.g. a value of 0.4 halves only the right-side wheels.
            if (Mathf.Abs(transform.right.y + angular.z) > 0.3f)
            {
                if (Mathf.Sign(transform.right.y + angular.z) == sign)
                    w.force = 0.5f;
            }

            // The wheel's local angles are rebuilt from scratch on each call; steering, pitch yaw
            // and the accumulated spin w.ang are then added on top, in that order.
            w.transform.localEulerAngles = Vector3.forward * zangle;
            if (w.Steer)
            {
                w.transform.Rotate(0, CrossInput.horizontal * 5, 0);  //steering
            }

            w.transform.Rotate(0, smoothv * -30 * sign, 0);
            w.ang += w.collider.rpm * (Time.deltaTime) * 9;
            w.transform.Rotate(w.ang, 0, 0);

        }
        else
        {
            Vector3 p = w.collider.transform.position;
            Quaternion q;
            w.collider.GetWorldPose(out p, out q);
            w.transform.rotation = q;
            w.transform.position = p;
        }

        // Brake is cleared first. Zero throttle then brakes at fifty times Torque, and any nonzero
        // throttle, including negative in reverse, drives the motor.
        w.collider.brakeTorque = 0;
        if (throttle != 0)
        {
            w.collider.motorTorque = throttle * Torque;

        }
        else
        {
            w.collider.brakeTorque = Torque * 50;
            w.collider.motorTorque = 0;
        }

    }

}
