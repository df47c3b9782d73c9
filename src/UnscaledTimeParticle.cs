/*
 * Runs a particle system on unscaled time, so it keeps playing when Time.timeScale is slowed or 0.
 * Emission turns on when the component is enabled and off through DisableEmit; particles already
 * alive keep being simulated.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class UnscaledTimeParticle : MonoBehaviour
{
	ParticleSystem particleSystem;
	void Awake() {
		particleSystem = GetComponent<ParticleSystem>();
	}
	void OnEnable() {
		particleSystem.Play();
		var em = particleSystem.emission;
		em.enabled = true;
	}
	void Update() {
		// Advances by real frame time each frame without restarting the system.
		particleSystem.Simulate(Time.unscaledDeltaTime, true, false);
	}
	public void DisableEmit() {
		var em = particleSystem.emission;
		em.enabled = false;
	}
}
