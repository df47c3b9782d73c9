/*
 * Destroys its game object dieTime seconds after Start, using a delayed Invoke.
 */
using UnityEngine;

public class DieTimer : MonoBehaviour
{
	private float t;
	public float dieTime = 10f;
	
	void Start ()
	{
		Invoke("Kill", dieTime);
	}
	
	void Kill ()
	{
		Destroy(gameObject);
	}
}
