/*
 * Hit points with a single death: once HP reaches zero or below, Die spawns destroyEffect and
 * destroys the object.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
	public int HP = 100;
	public GameObject destroyEffect;
	private bool dead;
	
	public void ReduceHealth (int damage)
	{
		HP -= damage;
		// Destroy is deferred, so the dead flag stops repeated hits in the same frame from running
		// Die twice.
		if (HP <= 0 && !dead) Die();
	}
	
	public void Die ()
	{
		dead = true;
		if (destroyEffect) Instantiate(destroyEffect, transform.position, transform.rotation);
		Destroy(gameObject);
	}

	
}
