/*
 * Bullet object that places a bullet-hole decal at target, if target was filled in before Start.
 * The decal is parented to the hit object, and the bullet destroys itself dieTime seconds after
 * Awake.
 */
using UnityEngine;

public class GenericBullet : MonoBehaviour
{
	public RaycastHit target;
	public GameObject bulletHoleDecal;
	public float decalDistance = 0.1f;
	public int dieTime = 2;
	private float t;
	
	void Awake ()
	{
		t = Time.time;
	}
	
	void Start ()
	{
		if (target.transform && bulletHoleDecal) {
			// Moving the decal by decalDistance along the surface normal lifts it off the surface;
			// it is rotated to face along the normal.
			GameObject decal = Instantiate(bulletHoleDecal, target.point + (target.normal*decalDistance), Quaternion.LookRotation(target.normal)) as GameObject;
			if (decal) decal.transform.parent = target.transform;
		}

	}
	
	void Update ()
	{
		if (Time.time - t >= dieTime) Destroy(gameObject);
	}
}
