// Stand-in for Unity's physics, not a physics engine: rigidbodies are integrated once per fixed
// step with gravity, forces, torques and Unity-style drag; rays hit BoxColliders; a body that sinks
// into a static box is set on its top. Mesh colliders and collisions take part in nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

    public class Collision { }

    public class Rigidbody : Component
    {
        // The inertia of a 2 x 1 x 4 box of this mass, the size of a car.
        private static readonly Vector3 box = new Vector3(2, 1, 4);

        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public Vector3 centerOfMass;
        public RigidbodyInterpolation interpolation;
        public CollisionDetectionMode collisionDetectionMode;
        private Vector3 force;
        private Vector3 torque;

        private Vector3 worldCenterOfMass { get { return transform.position + transform.rotation * centerOfMass; } }

        public void AddForce(Vector3 f) { force += f; }

        public void AddTorque(Vector3 t) { torque += t; }

        public void AddForceAtPosition(Vector3 f, Vector3 position)
        {
            force += f;
            torque += Vector3.Cross(position - worldCenterOfMass, f);
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = worldCenterOfMass - explosionPosition;
            if (away.magnitude > explosionRadius) return;
            AddForceAtPosition(away.normalized * explosionForce * (1 - away.magnitude / explosionRadius), explosionPosition);
        }

        public Vector3 GetPointVelocity(Vector3 point)
        {
            return velocity + Vector3.Cross(angularVelocity, point - worldCenterOfMass);
        }

        internal void Integrate(float dt)
        {
            if (useGravity) velocity += Physics.gravity * dt;
            velocity = (velocity + force / mass * dt) * Math.Max(0, 1 - drag * dt);
            Quaternion r = transform.rotation;
            Vector3 local = Quaternion.Inverse(r) * torque;
            Vector3 inertia = new Vector3(box.y * box.y + box.z * box.z, box.x * box.x + box.z * box.z, box.x * box.x + box.y * box.y) * (mass / 12);
            angularVelocity = (angularVelocity + r * Vector3.Divide(local, inertia) * dt) * Math.Max(0, 1 - angularDrag * dt);
            if (angularVelocity.magnitude > 7) angularVelocity = angularVelocity.normalized * 7;
            force = Vector3.zero;
            torque = Vector3.zero;

            Vector3 center = worldCenterOfMass + velocity * dt;
            transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * r;
            transform.position = center - transform.rotation * centerOfMass;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 min { get { return transform.position + Vector3.Scale(center, transform.lossyScale) - half; } }
        internal Vector3 max { get { return transform.position + Vector3.Scale(center, transform.lossyScale) + half; } }

        private Vector3 half
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale);
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
            }
        }

        internal bool Contains(Vector3 p)
        {
            Vector3 lo = min;
            Vector3 hi = max;
            return p.x > lo.x && p.x < hi.x && p.y > lo.y && p.y < hi.y && p.z > lo.z && p.z < hi.z;
        }
    }

    public class MeshCollider : Collider
    {
        public bool convex;
    }

    public struct RaycastHit
    {
        public float distance;
        public Vector3 normal;
        public Vector3 point;
    }

    public static class LayerMask
    {
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        // Each new name gets the next user layer, from 8.
        public static int NameToLayer(string layerName)
        {
            int layer;
            // An unknown name gets a new layer here, unlike Unity, which returns -1 for a layer
            // name that is not defined.
            if (!layers.TryGetValue(layerName, out layer)) layers[layerName] = layer = 8 + layers.Count;
            return layer;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Ray ray, float distance, int layerMask)
        {
            RaycastHit hit;
            return Cast(ray.origin, ray.direction, out hit, distance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            // Passes -1, which takes in every layer, unlike Unity, whose default mask for this
            // overload leaves out the Ignore Raycast layer.
            return Cast(origin, direction.normalized, out hitInfo, distance, -1);
        }

        private static IEnumerable<BoxCollider> Boxes()
        {
            foreach (GameObject go in EngineHost.objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is BoxCollider && ((BoxCollider)c).enabled) yield return (BoxCollider)c;
        }

        // Slab test against each box; a ray that starts inside a box does not hit it.
        private static bool Cast(Vector3 origin, Vector3 dir, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (BoxCollider box in Boxes())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0 || box.Contains(origin)) continue;
                Vector3 lo = box.min;
                Vector3 hi = box.max;
                float[] o = { origin.x, origin.y, origin.z };
                float[] d = { dir.x, dir.y, dir.z };
                float[] l = { lo.x, lo.y, lo.z };
                float[] h = { hi.x, hi.y, hi.z };
                float enter = 0;
                float exit = distance;
                int axis = -1;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(d[i]) < 1e-8f)
                    {
                        if (o[i] < l[i] || o[i] > h[i]) exit = -1;
                        continue;
                    }
                    float t1 = (l[i] - o[i]) / d[i];
                    float t2 = (h[i] - o[i]) / d[i];
                    if (Math.Min(t1, t2) > enter)
                    {
                        enter = Math.Min(t1, t2);
                        axis = i;
                    }
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (axis < 0 || enter > exit || enter >= hit.distance) continue;
                float[] n = new float[3];
                n[axis] = d[axis] > 0 ? -1 : 1;
                hit = new RaycastHit { distance = enter, point = origin + dir * enter, normal = new Vector3(n[0], n[1], n[2]) };
            }
            return hit.distance != float.MaxValue;
        }

        // Runs after every FixedUpdate of the step.
        internal static void Step(float dt)
        {
            List<BoxCollider> statics = new List<BoxCollider>();
            foreach (BoxCollider box in Boxes())
                if (box.rigidbody == null) statics.Add(box);
            foreach (GameObject go in EngineHost.objects.ToArray())
            {
                Rigidbody body = go.rigidbody;
                if (body == null || !go.activeInHierarchy) continue;
                body.Integrate(dt);
                foreach (BoxCollider box in statics)
                {
                    if (!box.Contains(body.transform.position)) continue;
                    body.transform.position = new Vector3(body.transform.position.x, box.max.y, body.transform.position.z);
                    if (body.velocity.y < 0) body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                }
            }
        }
    }
}
