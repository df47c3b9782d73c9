/*
 * Hovercraft physics. Throttle lifts against gravity, up to twice gravity at full input, and Pitch
 * pushes along the flattened forward direction. A corrective torque swings the up axis back toward
 * world up, and steering and pitch add torques scaled by mass.
 */
using UnityEngine;

public class Ufo : MonoBehaviour {
	Rigidbody rigidbody;
	// Use this for initialization
	void Start () {
		rigidbody = GetComponent<Rigidbody>();
	}
	private float force = 1;
	// Update is called once per frame
	void FixedUpdate () {
		var pr = transform.forward;
		pr.y = 0;
		

		force = CrossInput.GetAxis("Throttle")*2;
		rigidbody.AddForce(-force*Physics.gravity+CrossInput.GetAxis("Pitch")*pr.normalized*10, ForceMode.Acceleration);
		float acc=30,vel=75;
		// Predicts where the up axis is heading by rotating it about the spin axis. The angle is
		// the angular speed in degrees × acc / vel. Crossing that with world up gives a torque
		// toward level, which is flipped when the craft is upside down.
		Vector3 orbit = Quaternion.AngleAxis(rigidbody.angularVelocity.magnitude * Mathf.Rad2Deg * acc/ vel, rigidbody.angularVelocity) * transform.up;
		Vector3 t = Vector3.Cross(orbit,Vector3.up);
		float dir = .5f;
		if(transform.up.y<0){
			t*=-1;
			dir = -.5f;
		}
		rigidbody.AddTorque(t*vel*vel*2);

		rigidbody.AddTorque(transform.up*CrossInput.horizontal * Time.deltaTime * rigidbody.mass * 60 + transform.right*CrossInput.GetAxis("Pitch")*rigidbody.mass*10,ForceMode.Force);
		
	}
}
