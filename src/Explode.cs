/*
 * Scatters amount copies of BlastPiece within 2 units of this position. Each copy gets a random
 * uniform size, half the source velocity and the source damage. All copies then get an outward
 * impulse, and this object is removed after lifetime seconds. Explosive sets speed and damage
 * right after instantiation, before this Start runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class Explode : MonoBehaviour
{
	public GameObject BlastPiece;
	public int amount;
	public float lifetime = 3;
	public float scale;
	public float force;
	public bool autoDestroyPieces = true;
	[HideInInspector]
	public Vector3 speed = Vector3.zero;
	[HideInInspector]
	public int damage;
	private List<GameObject> pieces = new List<GameObject>();
	
	void Start ()
	{
		if (BlastPiece) {
			for (int i=0;i<amount;i++) {
				// Size lies between a third of scale and scale.
				var pieceScale = UnityEngine.Random.Range(scale/3, scale);

				var newfragment = Instantiate(BlastPiece, transform.position + new Vector3(UnityEngine.Random.Range(-2f, 2f), UnityEngine.Random.Range(-2f, 2f), UnityEngine.Random.Range(-2f, 2f)), Quaternion.identity) as GameObject;
				newfragment.transform.localScale = new Vector3(pieceScale, pieceScale, pieceScale);
				if (newfragment.GetComponent<Rigidbody>())
					newfragment.GetComponent<Rigidbody>().velocity = speed/2;
				// Fragments that are themselves Explosive carry the damage on to their own
				// detonation.
				if (newfragment.GetComponent<Explosive>())
					newfragment.GetComponent<Explosive>().damage = damage;

				pieces.Add(newfragment);
				// Pieces last a fixed 5 seconds, whatever lifetime is set to.
				if (autoDestroyPieces)
					Destroy(newfragment, 5);
			}
		}
		
		// The push is a second pass with radius 10 and no upward modifier, so every fragment
		// exists before any is pushed.
		for (int i=0;i!=pieces.Count;i++) {
			if (pieces[i].GetComponent<Rigidbody>())
				pieces[i].GetComponent<Rigidbody>().AddExplosionForce(force, transform.position, 10, 0, ForceMode.Impulse);
		}
		Destroy (gameObject, lifetime);
	}
}
