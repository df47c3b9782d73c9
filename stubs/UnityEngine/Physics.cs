// Stand-in for the engine's physics, not the engine: rigidbodies, sphere colliders on a flat
// ground at height 0, simple wheels, raycasts, overlaps, trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public float mass = 1, drag, angularDrag = 0.05f;
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true, isKinematic;
        public RigidbodyConstraints constraints;
        Vector3 accel, dv, angAccel, dw; // accumulated until the next physics step

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        /// <summary>
        /// This stub always uses the transform's position; in Unity it is the rigidbody's centre of
        /// mass, which can sit away from the pivot, so torque from AddForceAtPosition and
        /// GetPointVelocity are measured from the pivot here.
        /// </summary>
        public Vector3 worldCenterOfMass => transform.position;

        // Force and Acceleration act over the step, Impulse and VelocityChange at once; the inertia is mass × 1 m².
        void Add(ref Vector3 acc, ref Vector3 change, Vector3 f, ForceMode mode)
        {
            if (mode == ForceMode.Force) acc += f / mass;
            else if (mode == ForceMode.Acceleration) acc += f;
            else if (mode == ForceMode.Impulse) change += f / mass;
            else change += f;
        }
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => Add(ref accel, ref dv, force, mode);
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => Add(ref angAccel, ref dw, torque, mode);
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
        }
        // Along the line from the explosion (lowered by upwardsModifier) to the body, fading linearly to zero at radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius,
            float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
        {
            float d = (position - explosionPosition).magnitude;
            if (explosionRadius > 0 && d > explosionRadius) return;
            float scale = explosionRadius > 0 ? 1 - d / explosionRadius : 1;
            Vector3 dir = (position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            AddForce(dir * (explosionForce * scale), mode);
        }
        public Vector3 GetPointVelocity(Vector3 worldPoint) => velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass);

        internal void Integrate(float dt)
        {
            Vector3 a = accel, v = dv, aa = angAccel, w = dw;
            accel = dv = angAccel = dw = Vector3.zero;
            if (isKinematic) return;
            if (constraints == RigidbodyConstraints.FreezeAll)
            {
                velocity = angularVelocity = Vector3.zero;
                return;
            }
            velocity = (velocity + ((useGravity ? Physics.gravity : Vector3.zero) + a) * dt + v) * MathF.Max(0, 1 - drag * dt);
            angularVelocity = (angularVelocity + aa * dt + w) * MathF.Max(0, 1 - angularDrag * dt);
            Vector3 p = position + velocity * dt;
            if (p.y < 0)
            {
                p.y = 0;
                if (velocity.y < 0) velocity.y = 0;
            }
            position = p;
            float turn = angularVelocity.magnitude * dt * 180 / MathF.PI;
            if (turn > 0) rotation = Quaternion.AngleAxis(turn, angularVelocity) * rotation;
        }
    }

    /// <summary>A sphere of radius around its transform's position (scale is not applied).</summary>
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public float radius = 0.5f;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }
    public class SphereCollider : Collider { }

    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, steerAngle;
        public float rpm { get; private set; }

        Quaternion steered => Quaternion.AngleAxis(steerAngle, transform.up) * transform.rotation;
        /// <summary>
        /// Here pos is always the transform position and quat only adds the steer turn; Unity's
        /// wheel pose also follows suspension travel and the wheel's spin about its axle.
        /// </summary>
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = steered;
        }
        internal bool grounded => transform.position.y - radius <= 0.05f;

        // Drive along the steered forward, brake, and take out a share of the sideways slip (count = grounded wheels of the body).
        internal void Drive(Rigidbody rb, int count, float dt)
        {
            Vector3 f = steered * Vector3.forward;
            f.y = 0;
            f = f.normalized;
            Vector3 right = Vector3.Cross(Vector3.up, f), p = transform.position, pv = rb.GetPointVelocity(p);
            float vf = Vector3.Dot(pv, f);
            rpm = vf / (2 * MathF.PI * radius) * 60;
            if (!grounded || f == Vector3.zero) return;
            rb.AddForceAtPosition(f * (motorTorque / radius), p);
            float brake = MathF.Min(brakeTorque / radius, rb.mass * MathF.Abs(vf) / dt / count);
            rb.AddForceAtPosition(f * (-MathF.Sign(vf) * brake), p);
            rb.AddForceAtPosition(right * (-0.5f * rb.mass * Vector3.Dot(pv, right) / count), p, ForceMode.Impulse);
        }
    }

    public class Collision
    {
        internal Collision(Collider other) { collider = other; }
        public Collider collider { get; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        /// <summary>
        /// Always the hit collider's own transform in this stub; in Unity, when the collider has an
        /// attached rigidbody, this is the rigidbody's transform.
        /// </summary>
        public Transform transform => collider ? collider.transform : null;
    }

    public struct LayerMask
    {
        // The project's layer settings: the engine's built-in layers and the game's own.
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        { ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5, ["Player"] = 8, ["Bot"] = 9 };

        public static int NameToLayer(string layerName) => layerName != null && layers.TryGetValue(layerName, out int l) ? l : -1;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4, AllLayers = -1;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly bool[,] ignored = new bool[32, 32];
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) =>
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;

        static List<Collider> Colliders(int layerMask) =>
            Engine.Live<Collider>().FindAll(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);

        // Nearest hit among the colliders' spheres (not those holding the origin) and the ground.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            if ((layerMask & 1) != 0 && d.y < 0 && origin.y >= 0 && origin.y / -d.y <= best)
            {
                best = origin.y / -d.y;
                hitInfo = new RaycastHit { point = origin + d * best, normal = Vector3.up, distance = best };
                found = true;
            }
            foreach (Collider c in Colliders(layerMask))
            {
                Vector3 oc = origin - c.transform.position;
                float b = Vector3.Dot(oc, d), q = oc.sqrMagnitude - c.radius * c.radius, disc = b * b - q;
                if (q < 0 || disc < 0) continue;
                float t = -b - MathF.Sqrt(disc);
                if (t < 0 || t > best) continue;
                best = t;
                Vector3 point = origin + d * t;
                hitInfo = new RaycastHit { point = point, normal = (point - c.transform.position).normalized, distance = t, collider = c };
                found = true;
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) =>
            Colliders(layerMask).FindAll(c => (c.transform.position - position).magnitude <= radius + c.radius).ToArray();

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = AllLayers)
        {
            Quaternion inv = Quaternion.Inverse(orientation);
            return Colliders(layerMask).FindAll(c =>
            {
                Vector3 l = inv * (c.transform.position - center);
                Vector3 k = new Vector3(Math.Clamp(l.x, -halfExtents.x, halfExtents.x), Math.Clamp(l.y, -halfExtents.y, halfExtents.y), Math.Clamp(l.z, -halfExtents.z, halfExtents.z));
                return (l - k).magnitude <= c.radius;
            }).ToArray();
        }

        internal static void Reset()
        {
            Array.Clear(ignored);
            contacts.Clear();
            gravity = new Vector3(0, -9.81f, 0);
        }

        // One step: wheel forces, then bodies, then contact messages.
        internal static void Step(float dt)
        {
            var wheels = Engine.Live<WheelCollider>().FindAll(w => w.enabled && w.attachedRigidbody != null && !w.attachedRigidbody.isKinematic);
            var count = new Dictionary<Rigidbody, int>();
            foreach (var w in wheels) if (w.grounded) count[w.attachedRigidbody] = count.GetValueOrDefault(w.attachedRigidbody) + 1;
            foreach (var w in wheels) w.Drive(w.attachedRigidbody, Math.Max(1, count.GetValueOrDefault(w.attachedRigidbody)), dt);
            foreach (var rb in Engine.Live<Rigidbody>()) rb.Integrate(dt);

            // A wheel collider is a ray down to the ground, not a volume: it takes no part in contacts.
            var live = Colliders(AllLayers).FindAll(c => !(c is WheelCollider));
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb || ignored[a.gameObject.layer, b.gameObject.layer]
                        || (a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    bool stay = contacts.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        string msg = stay ? "OnTriggerStay" : "OnTriggerEnter";
                        Send(a, msg, b);
                        Send(b, msg, a);
                    }
                    else if (!stay)
                    {
                        Send(a, "OnCollisionEnter", new Collision(b));
                        Send(b, "OnCollisionEnter", new Collision(a));
                    }
                }
            var liveSet = new HashSet<Collider>(live);
            foreach (var (a, b) in contacts)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger))
                {
                    if (liveSet.Contains(a)) Send(a, "OnTriggerExit", b);
                    if (liveSet.Contains(b)) Send(b, "OnTriggerExit", a);
                }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        // To the collider's object, and to its rigidbody's object when that is another one.
        static void Send(Collider self, string message, object arg)
        {
            self.gameObject.Send(message, arg);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) rb.gameObject.Send(message, arg);
        }
    }
}
