/*
 * Keeps a rigidbody hovering on raycast thrusters and pushes each thruster harder the nearer the
 * ground is. Drag is switched off at start, and the saved value comes back once the body drops
 * below parachuteHeight.
 */
using UnityEngine;



public class Bot : MonoBehaviour {


	public float thrusterStrength;
	public float thrusterDistance;
	public float additionalMass;
	public Transform[] thrusters;
	private float tempDrag;
	public float parachuteHeight = 50;
	
	void Start () 
	{
		tempDrag = GetComponent<Rigidbody>().drag;
		GetComponent<Rigidbody>().drag=0f;
	}
	
	
	void FixedUpdate () 
	{
		RaycastHit hit;
		foreach(Transform thruster in thrusters)
		{
			
			if(Physics.Raycast(thruster.position, thruster.up*-1, out hit, thrusterDistance))
			{
				Vector3 force;
				
				const float baseForce = 1f;
				// Falls linearly from 1 at contact to 0 at thrusterDistance; e.g. a hit at 2 with
				// a distance of 8 gives 0.75.
				float forceFromHeight = baseForce - (hit.distance / thrusterDistance);
				force = thruster.up * thrusterStrength * forceFromHeight;
				
				// Scaling by mass plus additionalMass gives heavier bodies the same lift per unit
				// of mass.
				force = force * Time.deltaTime * (GetComponent<Rigidbody>().mass + additionalMass);
				
				GetComponent<Rigidbody>().AddForceAtPosition(force, thruster.position);
			}
			
		}
		if(transform.position.y < parachuteHeight)
		{
			GetComponent<Rigidbody>().drag = tempDrag;
		}
	}
}
