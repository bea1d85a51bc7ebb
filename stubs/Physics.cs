// Stand-in for the Unity engine's physics, kept plain: axis-aligned BoxColliders, Rigidbodies that
// move by their velocity, trigger and collision messages once per new contact, push-out from solid
// boxes and raycasts against solid boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal Vector3 Min => transform.position - size / 2;
        internal Vector3 Max => transform.position + size / 2;
    }

    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
        public Transform transform;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Transform transform;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static IEnumerable<BoxCollider> Boxes() => Engine.Live().Where(g => g.active).SelectMany(g => g.components.OfType<BoxCollider>()).ToList();

        static bool Overlap(BoxCollider a, BoxCollider b) =>
            a.Min.x < b.Max.x && b.Min.x < a.Max.x && a.Min.y < b.Max.y && b.Min.y < a.Max.y && a.Min.z < b.Max.z && b.Min.z < a.Max.z;

        internal static void Step()
        {
            foreach (var body in Engine.Live().Where(g => g.active).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                if (!body) continue;
                if (body.useGravity) body.velocity += new Vector3(0, -9.81f * Time.deltaTime, 0);
                body.transform.position += body.velocity * Time.deltaTime;
                var parts = Engine.Tree(body.gameObject).ToList();
                foreach (var own in parts.SelectMany(p => p.components.OfType<BoxCollider>()).ToList())
                    foreach (var other in Boxes().Where(b => !parts.Contains(b.gameObject)))
                    {
                        if (!body || !own || !other) break;
                        if (!Overlap(own, other)) { contacts.Remove((own, other)); continue; }
                        bool isNew = contacts.Add((own, other));
                        if (own.isTrigger || other.isTrigger)
                        {
                            if (!isNew) continue;
                            foreach (var p in parts.ToList()) Engine.Send(p, "OnTriggerEnter", other);
                            Engine.Send(other.gameObject, "OnTriggerEnter", own);
                            continue;
                        }
                        var collision = new Collision { relativeVelocity = body.velocity, transform = other.transform };
                        // Only the moving body's own objects get OnCollisionEnter here. Unity also
                        // sends it to the object that was hit, and sends OnCollisionExit when
                        // contact ends, which this stub never does.
                        if (isNew) foreach (var p in parts.ToList()) Engine.Send(p, "OnCollisionEnter", collision);
                        if (body) PushOut(body, own, other);
                    }
            }
            contacts.RemoveWhere(c => !c.Item1 || !c.Item2);
        }

        static void PushOut(Rigidbody body, BoxCollider own, BoxCollider other)
        {
            float[] push = { other.Max.x - own.Min.x, other.Min.x - own.Max.x, other.Max.y - own.Min.y, other.Min.y - own.Max.y, other.Max.z - own.Min.z, other.Min.z - own.Max.z };
            int best = Enumerable.Range(0, 6).OrderBy(i => Math.Abs(push[i])).First();
            float d = push[best] + Math.Sign(push[best]) * 0.001f;
            body.transform.position += best < 2 ? new Vector3(d, 0, 0) : best < 4 ? new Vector3(0, d, 0) : new Vector3(0, 0, d);
            var v = body.velocity;
            if (best < 2) v.x = 0; else if (best < 4) v.y = 0; else v.z = 0;
            body.velocity = v;
        }

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) => Raycast(ray.origin, ray.direction, out hit, distance);
        /// <summary>
        /// layerMask is dropped here, so every solid box can be hit. Unity tests only colliders on
        /// the layers in the mask.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) => Raycast(origin, direction, out hit, distance);

        /// <summary>The nearest solid box the ray enters within the distance; a box the ray starts in is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            hit = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = distance;
            foreach (var box in Boxes().Where(b => !b.isTrigger))
            {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z }, min = { box.Min.x, box.Min.y, box.Min.z }, max = { box.Max.x, box.Max.y, box.Max.z };
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(dir[i]) < 1e-9) { if (o[i] < min[i] || o[i] > max[i]) far = -1; continue; }
                    float t1 = (min[i] - o[i]) / dir[i], t2 = (max[i] - o[i]) / dir[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near > 0 && near <= best)
                {
                    best = near;
                    hit = new RaycastHit { point = origin + d * near, distance = near, transform = box.transform };
                }
            }
            return hit.transform != null;
        }
    }
}
