// Stand-in for the Unity 4 engine (UnityEngine): rigid bodies that move by their velocity and slow
// by drag, colliders, and raycasts against spheres and boxes. Contacts are not simulated: the host
// sends them (Engine.Contact, Engine.Trigger); overlaps with a trigger send OnTriggerStay each frame.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8 }
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public float drag;
        public RigidbodyConstraints constraints;
        bool sleeping;

        public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public void WakeUp() { sleeping = false; }
        public bool IsSleeping() { return sleeping; }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            sleeping = false;
            // Every mode here is scaled by deltaTime, and Force and Impulse are divided by mass
            // rather than by an inertia tensor; in Unity, Impulse and VelocityChange apply in full
            // at once, without deltaTime.
            angularVelocity += mode == ForceMode.Acceleration || mode == ForceMode.VelocityChange ? torque * Time.deltaTime : torque * (Time.deltaTime / mass);
        }

        /// <summary>
        /// The body moves by velocity only. Gravity, angularVelocity and the FreezePositionX and
        /// FreezePositionZ constraints are ignored here, while Unity applies gravity when
        /// useGravity is set, turns the body and honours every constraint.
        /// </summary>
        internal void Integrate(float dt)
        {
            if (sleeping) { if (velocity.sqrMagnitude > 0) sleeping = false; else return; }
            Vector3 v = velocity;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
            transform.position += v * dt;
            float k = Math.Max(0f, 1f - drag * dt);
            velocity *= k;
        }
    }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public PhysicMaterial material = new PhysicMaterial();
        internal virtual bool Hit(Ray ray, float max, out float dist, out Vector3 normal) { dist = 0; normal = Vector3.zero; return false; }
        /// <summary>The point of the collider nearest to p (p itself when inside).</summary>
        internal virtual Vector3 Nearest(Vector3 p) { return p; }
        internal virtual bool Overlaps(Collider other) { return false; }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;

        float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }

        internal override Vector3 Nearest(Vector3 p)
        {
            Vector3 c = transform.TransformPoint(center), d = p - c;
            return d.magnitude <= WorldRadius ? p : c + d.normalized * WorldRadius;
        }

        internal override bool Overlaps(Collider other)
        {
            Vector3 c = transform.TransformPoint(center);
            return Vector3.Distance(other.Nearest(c), c) < WorldRadius;
        }

        internal override bool Hit(Ray ray, float max, out float dist, out Vector3 normal)
        {
            float r = WorldRadius;
            Vector3 c = transform.TransformPoint(center);
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r;
            dist = 0; normal = Vector3.zero;
            float disc = b * b - q;
            if (disc < 0) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0) return false;
            if (t > max) return false;
            dist = t;
            normal = (ray.GetPoint(t) - c).normalized;
            return true;
        }
    }

    /// <summary>Axis-aligned in world space: the stand-in ignores the box's rotation.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        Vector3 HalfSize
        {
            get { Vector3 h = Vector3.Scale(size, transform.lossyScale) * 0.5f; return new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z)); }
        }

        internal override Vector3 Nearest(Vector3 p)
        {
            Vector3 c = transform.TransformPoint(center), h = HalfSize;
            return new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
        }

        internal override bool Overlaps(Collider other)
        {
            if (!(other is BoxCollider box)) return other.Overlaps(this);
            Vector3 d = transform.TransformPoint(center) - box.transform.TransformPoint(box.center), h = HalfSize + box.HalfSize;
            return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y && Math.Abs(d.z) < h.z;
        }

        internal override bool Hit(Ray ray, float max, out float dist, out Vector3 normal)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 h = Vector3.Scale(size, transform.lossyScale) * 0.5f;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { c.x - Math.Abs(h.x), c.y - Math.Abs(h.y), c.z - Math.Abs(h.z) }, hi = { c.x + Math.Abs(h.x), c.y + Math.Abs(h.y), c.z + Math.Abs(h.z) };
            float tmin = 0, tmax = max;
            int axis = -1; float sign = 0;
            dist = 0; normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                float s = -1;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1; }
                if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            // A ray that starts inside (or on) the box and leaves it is no hit, as in the engine.
            if (axis < 0) return false;
            dist = tmin;
            normal = new Vector3(axis == 0 ? sign : 0, axis == 1 ? sign : 0, axis == 2 ? sign : 0);
            return true;
        }
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Collider collider { get { return gameObject.collider; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.rigidbody; } }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        { return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        { return Raycast(new Ray(origin, direction), out hitInfo, distance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }

        /// <summary>As the engine does each frame: OnTriggerStay to a trigger and to each solid collider that overlaps it.</summary>
        internal static void TriggerStay()
        {
            Collider[] all = Engine.Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
            foreach (Collider trigger in all.Where(c => c.isTrigger))
                foreach (Collider other in all)
                    if (!other.isTrigger && other.gameObject != trigger.gameObject && trigger.Overlaps(other))
                    {
                        trigger.gameObject.SendMessage("OnTriggerStay", other);
                        other.gameObject.SendMessage("OnTriggerStay", trigger);
                    }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            if (ray.direction.sqrMagnitude < 1e-10f) return false;
            ray.direction = ray.direction.normalized;
            float best = distance;
            bool found = false;
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
                foreach (Component c in go.components)
                {
                    if (!(c is Collider col) || !col.enabled) continue;
                    if (col.Hit(ray, best, out float d, out Vector3 n) && (!found || d < best))
                    {
                        found = true;
                        best = d;
                        hitInfo = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = col };
                    }
                }
            }
            return found;
        }
    }
}
