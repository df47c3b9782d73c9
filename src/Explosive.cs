/*
 * Detonates on a timer, on collision, or when Detonate is called. A non-visual detonation hurts
 * every Health inside blastRadius and pushes rigidbodies not tagged Bomb. It then spawns Effect,
 * passing its velocity and damage to an Explode on it, destroys itself and shakes nearby cameras.
 */
using UnityEngine;

public class Explosive : MonoBehaviour
{
	public Detonation detonation;
	public GameObject Effect;
	public bool enableTimer = true;
	public bool isvisual;
	public float lifeTime = 3;
	[HideInInspector]
	public int force;
	[HideInInspector]
	public int damage;
	public float blastRadius;
	public bool shakeCamera = true;
	public float camShakeDistance = 60;
	public bool ignorelayercol = true;
	
	void Start ()
	{
		if (enableTimer) Invoke("Detonate", lifeTime);
		// This call is global: every object on the Player layer ignores collisions with this
		// object's whole layer.
		if (ignorelayercol) Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), gameObject.layer);
	}
	

	void Update ()
	{
	}
	
	void OnCollisionEnter (Collision col)
	{
		// Hitting another Bomb-tagged collider does not set off collision detonation.
		if (detonation == Detonation.CollisionBased && col.collider.tag != "Bomb") Detonate();
	}
	
	public void Detonate ()
	{
		if (!isvisual) {
			Collider[] cols = Physics.OverlapSphere(transform.position, blastRadius);
			foreach (Collider col in cols) {
				// Damage reaches Bomb-tagged colliders as well; only the push skips them. The
				// upward modifier of 1 lifts bodies as they are pushed.
				if (col.GetComponent<Health>()) col.GetComponent<Health>().ReduceHealth(damage);
				if(col.tag!="Bomb") if (col.GetComponent<Rigidbody>()) col.GetComponent<Rigidbody>().AddExplosionForce(force, transform.position, blastRadius, 1, ForceMode.Impulse);
			}
		}
		VisualDetonation();
	}
	
	public void VisualDetonation ()
	{
		if (Effect) {
			GameObject FX = Instantiate(Effect, transform.position, Quaternion.identity) as GameObject;
			if (FX.GetComponent<Explode>()) {
				// This object needs a Rigidbody whenever the effect carries an Explode.
				FX.GetComponent<Explode>().speed = GetComponent<Rigidbody>().velocity;
				FX.GetComponent<Explode>().damage = damage;
			}
		}
		// Destroy takes effect at the end of the frame, so the camera loop below can still read
		// this transform.
		Destroy (gameObject);
		if (shakeCamera) {
			Camera[] cams = Camera.allCameras;
			foreach (Camera c in cams) {
				float dist = Vector3.Distance(c.transform.position, transform.position);
				if (dist > camShakeDistance) continue;
				// Only cameras within camShakeDistance that have a CameraShake on themselves or a
				// parent get shake 0.5.
				if (c.GetComponentInParent<CameraShake>()) c.GetComponentInParent<CameraShake>().shake = 0.5f;
			}
		}
	}
	
	public enum Detonation
	{
		TimeBased,
		CollisionBased,
		DetonatorBased
	}
}
