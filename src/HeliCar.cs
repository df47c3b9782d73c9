/*
 * Extends SimpleLand with a helicopter mode switched by SetFly. Update smooths the "Throttle" axis
 * into a propeller speed that drives the rotor visuals, and FixedUpdate turns it into lift along
 * the propeller's up axis; self-levelling and steering torques apply only while flying. On the
 * ground, UpdateWheel drives the wheels from the same axis and brakes whenever the axis is not
 * positive.
 */
using UnityEngine;

public class HeliCar : SimpleLand {
    bool ggg = true;
    float wheelangle;
    float twheelangle;
    float wheelvel;
    public AudioSource gears;
    public AudioSource charge;
    bool changing;

    bool flying;
    public float angle = 45;

    [HideInInspector]
    public bool flyit;
    public Transform propeller;
    public Transform probback;
    public Transform probvisual;
    float tilt;
    float proprot;
    Vector3 angular;
    Vector3 vectorel;
    float throttle;
    public override void Awake()
    {
        base.Awake();
        // Only the first paint slot is set here, and only when a "Color" spec is stored.
        if (GameData.GetCarSpec("Color", string.Empty) != string.Empty)
        {
            CarPaint[] c = GetComponentsInChildren<CarPaint>();
            foreach (CarPaint ck in c)
                ck.SetColor(new object[] { Utility.Parsecolor(new Color(), GameData.GetCarSpec("Color", "0,0.7,0.4")) });
        }
    }

    public override void Start()
    {
        base.Start();
    }

    public void SetFly(bool fly)
    {
        flyit = fly;
        if (flyit)
        {
            if (charge)
            {
                charge.Play();
            }
        }
        else
        {
            if (charge)
                if (charge.isPlaying)
                    charge.Stop();

        }
        // Switching off also zeroes propeller speed and its SmoothDamp velocity, so the rotor
        // starts from rest.
        if (!fly)
        {
            propspeed = 0;
            propupspeed = 0;
        }
    }

    float propspeed;
    float propupspeed;

    public override void Update()
    {
        base.Update();
        throttle = CrossInput.GetAxis("Throttle");
        // Eases toward throttle*2000 with a one-second smooth time in both modes; only
        // SetFly(false) resets it.
        propspeed = Mathf.SmoothDamp(propspeed, throttle * 2000, ref propupspeed, 1);
        if (flyit)
        {
            // tilt uses the angular and vectorel values left by the last FixedUpdate, so it lags
            // one physics step.
            tilt = Mathf.Clamp(transform.forward.y - angular.x * 0.8f + vectorel.z * 0.1f, -1, 1);
            probback.Rotate(0, tilt * 10 * Time.deltaTime, 0, Space.Self);
            propeller.localEulerAngles = Vector3.right * tilt * 15;
            probvisual.Rotate(0, propspeed * Time.deltaTime, 0);
            if (charge)
                charge.pitch = 0.8f + propspeed * 0.0003f;

        }

    }

    public override void FixedUpdate()
    {
        if (flyit)
        {
            //pitch and rol of heli
            float acomp = 30;
            float max = 75;
            // Predicts where the up axis will point after the current spin, scaled by acomp/max
            // (0.4), and then torques that predicted up toward world up, which levels the craft
            // while damping rotation; e.g. spinning at 50 degrees per second is treated as a
            // 20-degree tilt ahead.
            Vector3 angularvelocitydir = Quaternion.AngleAxis(rigidbody.angularVelocity.magnitude * Mathf.Rad2Deg * acomp / max, rigidbody.angularVelocity) * transform.up;
            Vector3 torqueDir = Vector3.Cross(angularvelocitydir, Vector3.up);
            float proppower = 0.5f;
            // When upside down, the levelling torque and the propeller force both flip sign.
            if (transform.up.y < 0)
            {
                torqueDir *= -1;
                proppower = -0.5f;
            }
            rigidbody.AddTorque(torqueDir * max * max * 2);

            //steering
            rigidbody.AddTorque(transform.up * CrossInput.horizontal * Time.deltaTime * rigidbody.mass * 60 + transform.right * CrossInput.GetAxis("Pitch") * rigidbody.mass * 10, ForceMode.Force);
            angular = transform.InverseTransformVector(rigidbody.angularVelocity);

            //vertical variables
            vectorel = transform.InverseTransformVector(rigidbody.velocity).normalized;
            angular = transform.InverseTransformVector(rigidbody.angularVelocity);

            //adding throttle and propeller force
            rigidbody.AddForce(propeller.up * rigidbody.mass * propspeed * proppower * Time.deltaTime);
        }
    }

    override public void UpdateWheel(ref Wheel w)
    {
        Vector3 p = w.collider.transform.position;
        Quaternion q;
        w.collider.GetWorldPose(out p, out q);
        w.transform.rotation = q;
        w.transform.position = p;
        // Ground drive reads "Throttle" itself; negative input brakes instead of reversing.
        throttle = CrossInput.GetAxis("Throttle");
        w.collider.brakeTorque = 0;
        if (throttle > 0)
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
