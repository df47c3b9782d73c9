/*
 * Pairs a wheel model with its WheelCollider; SimpleLand steers only the wheels whose Steer is
 * set.
 */
using UnityEngine;

[System.Serializable]
public struct Wheel
{
    public Transform transform;
    public WheelCollider collider;
    public bool Steer;
    public float force;
    public float ang;
}
