/*
 * Trigger at a taxi waypoint that acts while the player's body is inside and moving slower than 2
 * units per second. It holds the car in place, points the camera at the passenger and plays the
 * boarding or leaving animation. Once more than 2 seconds have passed since entry, it releases the
 * car and tells TaxiTask to advance.
 */
using UnityEngine;

public class TaxiTaskHelper : MonoBehaviour {

    public TaxiTask task;
    float staytime;

	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider other) {
        if(other.attachedRigidbody.gameObject.tag.Equals("Player")) {
            // The wait is counted from entering, not from stopping.
            staytime = Time.time;
        }
    }
    void OnTriggerStay(Collider other) {
        if(other.attachedRigidbody.gameObject.tag.Equals("Player")) {
            if(other.attachedRigidbody.velocity.magnitude < 2) {
                other.attachedRigidbody.constraints = RigidbodyConstraints.FreezeAll;
                NewCamera.instance.t_target = task.adam.transform;
                if(task.adam) {
                    // inside being true means this is a pickup, so the passenger jumps in;
                    // otherwise it reappears just above the car and jumps out.
                    if(task.inside) {
                        task.adam.GetComponent<Animator>().SetTrigger("JumpIn");
                        task.adam.transform.LookAt(other.transform);
                    }
                    else {
                        task.adam.SetActive(true);
                        task.adam.transform.position = other.attachedRigidbody.position + Vector3.up;
                        task.adam.transform.eulerAngles = Vector3.zero;
                        task.adam.GetComponent<Animator>().SetTrigger("JumpOut");

                    }
                }
                if(Time.time - staytime > 2) {
                    other.attachedRigidbody.constraints = 0;
                    NewCamera.instance.t_target = null;
                    task.SetWaypoint();
                }
            }
        }
    }
}
