/*
 * Amphibious car built on SimpleLand. GUI events switch wing (flight) mode, reverse gear and
 * nitro, and report depth, density and air. In flight, or while the wings move, the wheels act as
 * thrusters and are posed from attitude and pitch input. Near or under water, the Water axis
 * trades stored air against buoyancy density.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using System;
using UnityEngine.SceneManagement;

public class SubCar : SimpleLand {

	public float angle = 45;
	private float watlev;
	public ParticleSystem splash;
	private Buoyancy dens;
	private int gear = 1;



	public override void Awake ()
	{
		base.Awake ();
		RegisterEvents ();
		// Colors are saved as "r,g,b" strings, and "-1" means unset. Color2 applies only to paint
		// with ikirenk set.
		if (savecolor && GameData.GetCarSpec ("Color", string.Empty) != string.Empty) {
			foreach (CarPaint c in GetComponentsInChildren<CarPaint> ()) {
				if (!GameData.GetCarSpec ("Color", "-1").Equals ("-1"))
					c.SetColor (new object[]{ default(Color).Parsecolor (GameData.GetCarSpec ("Color", "0,0.7,0.4")) });
				if (c.ikirenk && !GameData.GetCarSpec ("Color2", "-1").Equals ("-1"))
					c.SetColor2 (new object[]{ default(Color).Parsecolor (GameData.GetCarSpec ("Color2", "0,0.7,0.4")) });
			}
		}
		// If there is no WaterLevel, watlev stays 0.
		if(FindObjectOfType<WaterLevel>()!=null)watlev = FindObjectOfType<WaterLevel>().level;
		dens = GetComponentInChildren<Buoyancy> ();
	}
	private void reversegear(object[] v){
		// gear scales throttle, so -1 reverses both motor torque and wheel thrust.
		gear = (bool) v[0] ? -1 : 1;
	}
	
	private bool nos;
	private void nitrobut(object[] v){
		nos = (bool) v[0];
	}
	
	private float wheelangle;
	private float twheelangle;
	private float wheelvel;
	
	public bool savecolor;
	
	/// <summary>
	/// Aims the wheels at angle when flying and at 0 otherwise, and sets changing so Update
	/// animates the move. The gears sound starts silent and gets louder with the wheels' angular
	/// speed.
	/// </summary>
	private void setwings(object[] v){
		var val = (bool) v[0];
		if (val) {
			twheelangle = angle;
		} else {
			twheelangle = 0;
		}
		flying = val;
		changing = true;
		if(gears){
			gears.Play();
			gears.volume = 0;
		}
		if(flying && charge)
			charge.Play();
		
	} 
	private bool changing;
	private bool flying;
	private Vector3 angular;
	private Vector3 vectorel;
	public AudioSource gears;
	public AudioSource charge;
	
	/// <summary>
	/// Runs in Awake and again after each level load. It also puts the car back in ground mode
	/// through setwings(false).
	/// </summary>
	public void RegisterEvents(){
		GameGUI.RegisterPAdd ("setwings", setwings);
		setwings (new object[]{ false });
		GameGUI.RegisterPAdd ("reversegear", reversegear);
		GameGUI.RegisterPAdd ("nitro", nitrobut);
		GameGUI.Register ("depth", GetDepth);
		GameGUI.Register ("density", GetDens);
		GameGUI.Register ("air", GetAir);
	}
	private object GetAir ()
	{
		return air;
	}

	private object GetDens ()
	{
		// Reported as 1 minus denscale, so full density reads 0.
		return 1 - dens.denscale;
	}

	private object GetDepth ()
	{
		// Three-digit format; e.g. 7.4 shows as "007".
		return depth.ToString("000");
	}

	private void OnLevelWasLoaded(int level){
		RegisterEvents ();
	}
	public override void Start ()
	{
		base.Start ();
	}
	private float throttle;

	public override void Update ()
	{
		base.Update ();
		if (charge && charge.isPlaying) {
			// Pitch follows throttle; e.g. throttle 0.5 gives pitch 1.5.
			charge.pitch = 1 + throttle;
		}
		
		if (changing) {
			// Smooth time is 1 second. The move ends once the angular speed drops below 0.1; then
			// gears stops, and charge stops if the car is back on the ground.
			wheelangle = Mathf.SmoothDamp (wheelangle, twheelangle, ref wheelvel, 1f);
			var dam = Mathf.Abs (wheelvel);
			if (gears) {
				gears.volume = dam * .1f;
			}
			if (dam < .1f) {
				changing = false;
				if(gears)
				gears.Stop ();
				Debug.Log ("done");
				if(!flying && charge)
					charge.Stop();
			}
		}
		
		if (depth > -1) {
			// Air refills at 0.3 per second, up to 1, while depth is above -1.
			air = Math.Min (air + Time.deltaTime * .3f, 1);
		}
		
		if (depth < 1) {
			float wat = CrossInput.GetAxis ("Water");
			// Positive input with density above 0.1 only emits splash, leaving air as it is. With
			// under 0.1 air, input is ignored. Otherwise air changes at 0.15 per second per unit
			// of input, so negative input spends air.
			if (wat > 0 && dens.denscale > .1f) {
				splash.Emit (transform.position, Vector3.up, UnityEngine.Random.Range (.6f, 1.8f), 1, UnityEngine.Random.Range (.5f, 1f) * Color.white);
			} else if (air < .1f) {
				wat = 0;
			} else {
				air += wat * Time.deltaTime * .15f;
			}
			
			// Density moves at 0.1 per second per unit of input and stays between 0.05 and 1.
			dens.denscale = Mathf.Clamp (dens.denscale - wat * Time.deltaTime * .1f, .05f, 1);
		}
	}
	
	
	
	public override void FixedUpdate ()
	{
		// Forward speed in m/s times 3.6 gives km/h.
		speed = Vector3.Dot (rigidbody.velocity, transform.forward) * 3.6f;
		// depth is height above the water level; it is negative under water.
		depth = transform.position.y - watlev;
		if (flying || changing) {
			angular = transform.InverseTransformVector (rigidbody.angularVelocity);
			vectorel = (transform.InverseTransformVector (rigidbody.velocity)).normalized;
			// Steering torque applies only below 0.2 throttle.
			if (throttle < .2f) {
				rigidbody.AddTorque (transform.up * CrossInput.horizontal + transform.right * CrossInput.GetAxis ("Pitch"), ForceMode.Acceleration);
			}
			
			foreach (Wheel w in wheels) {
				angular = transform.InverseTransformVector (rigidbody.angularVelocity);
				float nosspec = nos ? 1.5f : 1f;
				if (w.transform.position.y > watlev) {
					nosspec *= .5f;
				}
				// Each wheel pushes along its right axis, negated on the local left side. The push
				// is mass × 5 × throttle × w.force × the nitro factor. E.g. throttle 1 with nitro
				// on a submerged wheel of force 1 gives 7.5 × mass; above water this is halved to
				// 3.75 × mass.
				rigidbody.AddForceAtPosition (w.transform.right * Mathf.Sign (w.transform.localPosition.x) *
				                              rigidbody.mass * 5 * throttle * w.force * nosspec, w.transform.position);
			}
		}
		// Needs CameraShake.instance to exist whenever nitro is on.
		if(nos)CameraShake.instance.shake = .3f;
	}
	
	private float depth;
	
	public override void UpdateWheel (ref Wheel w)
	{
		if (flying || changing) {
			
			
			// The pose comes from the collider first; the flight rotations are then applied on top
			// of it.
			Vector3 pos = w.collider.transform.position;
			Quaternion quat;
			w.collider.GetWorldPose (out pos, out quat);
			
			w.transform.rotation = quat;
			w.transform.position = pos;

			int dir = (int)Mathf.Sign (w.transform.localPosition.x);
			int axdir = (int)Mathf.Sign (w.transform.localPosition.z);
			
			// Yaw is wheelangle signed by side, so the wheels spread symmetrically as the wings
			// open.
			var left = dir * wheelangle;
			var updown = 0f;
			
			// Mixes nose pitch, pitch rate and forward velocity. The result is scaled by 30 and
			// signed by front or back and by side, so front and rear wheels tilt opposite ways.
			float accval = transform.forward.y - angular.x * 0.8f + vectorel.z * 0.1f;
			updown += (accval + CrossInput.GetAxis ("Pitch") * 1.5f) * -axdir * dir * 30;
			// Roll tilt comes from the right axis height and the roll rate.
			var right = (transform.right.y + angular.z * .3f) * -30;
			w.force = 1;
			// When the combined roll exceeds 0.3 toward this wheel's side, the wheel's thrust is
			// halved.
			if (Mathf.Abs (transform.right.y + angular.z) > .3f) {
				if (Mathf.Sign (transform.right.y + angular.z) == dir) {
					w.force = .5f;
				}
			}
			
			w.transform.localEulerAngles = Vector3.forward * right + Vector3.up * left;

			if (w.Steer) {
				w.transform.Rotate (0, CrossInput.horizontal * 20, updown);
			}
			
			// rpm × 6 converts revolutions per minute into degrees per second (360 / 60).
			w.ang += w.collider.rpm * Time.deltaTime * 6;
			if (w.collider.rpm > 300) {
				if (w.transform.position.y < watlev) {
					splash.Emit (w.transform.position, -w.transform.forward, UnityEngine.Random.Range (.6f, 1.8f), 1, UnityEngine.Random.Range (.5f, 1) * Color.white);
				}
			}
			w.transform.Rotate (w.ang, 0, 0);
		} else {
			Vector3 pos = w.collider.transform.position;
			Quaternion quat;
			w.collider.GetWorldPose (out pos, out quat);
			w.transform.rotation = quat;
			w.transform.position = pos;
		}
		
		// Throttle is read on each wheel update. Zero input removes motor torque and brakes with
		// 50 × Torque.
		throttle = CrossInput.GetAxis ("Vertical") * gear;
		w.collider.brakeTorque = 0;
		if (throttle != 0) {
			w.collider.motorTorque = throttle * Torque;
		} else {
			w.collider.brakeTorque = Torque * 50;
			w.collider.motorTorque = 0;
		}
		
	}
	private float air = 1;
	private bool ggg = true;

}
