// A stand-in for the Unity engine: box triggers, straight motion, a top-down camera ray and agents
// that walk straight to their destination. No real physics engine, no navigation mesh.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // An axis-aligned box centred on its object; Collider and Collider2D share it.
    public class TriggerShape : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(TriggerShape other)
        {
            Vector3 d = transform.position - other.transform.position;
            return Math.Abs(d.x) * 2 < size.x + other.size.x && Math.Abs(d.y) * 2 < size.y + other.size.y
                && (this is Collider2D || Math.Abs(d.z) * 2 < size.z + other.size.z);
        }
    }

    public class Collider : TriggerShape
    {
    }

    // Meets only other Collider2Ds, in the x/y plane.
    public class Collider2D : TriggerShape
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    // Looks straight down: screen point (x, y) is the camera's position shifted by (x, 0, y).
    public class Camera : Component
    {
        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray { origin = transform.position + new Vector3(pos.x, 0, pos.y), direction = new Vector3(0, -1, 0) };
        }
    }

    public static class Physics
    {
        internal static HashSet<(TriggerShape, TriggerShape)> touching = new HashSet<(TriggerShape, TriggerShape)>();

        // Moves bodies and agents, then sends trigger messages for the pairs that overlap.
        internal static void Simulate()
        {
            List<GameObject> live = Engine.Live();
            foreach (GameObject obj in live)
            {
                Rigidbody body = obj.GetComponent<Rigidbody>();
                if (body)
                {
                    // In this stub the velocity simply moves the object each frame, with no
                    // gravity and no collisions, unlike Unity, where a Rigidbody falls under
                    // gravity by default.
                    obj.transform.position += body.velocity * Time.deltaTime;
                }
                obj.GetComponent<AI.NavMeshAgent>()?.Walk();
            }
            List<TriggerShape> shapes = live.SelectMany(o => o.components).OfType<TriggerShape>().ToList();
            var now = new HashSet<(TriggerShape, TriggerShape)>();
            for (int i = 0; i < shapes.Count; i++)
            {
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    TriggerShape a = shapes[i], b = shapes[j];
                    // Unlike Unity, neither object needs a Rigidbody for trigger messages here,
                    // and OnTriggerExit is never sent when a pair separates.
                    if ((a is Collider2D) != (b is Collider2D) || !(a.isTrigger || b.isTrigger) || !a.Overlaps(b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    string suffix = a is Collider2D ? "2D" : "";
                    if (!touching.Contains((a, b)))
                    {
                        Tell(a, "OnTriggerEnter" + suffix, b);
                        Tell(b, "OnTriggerEnter" + suffix, a);
                    }
                    Tell(a, "OnTriggerStay" + suffix, b);
                    Tell(b, "OnTriggerStay" + suffix, a);
                }
            }
            touching = now;
        }

        static void Tell(TriggerShape shape, string message, TriggerShape other)
        {
            Engine.SendAll(shape.gameObject.components.OfType<MonoBehaviour>().ToList(), message, other);
        }

        // Hits the nearest active 3D collider whose layer is in the mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = maxDistance;
            bool found = false;
            foreach (Collider collider in Engine.Live().SelectMany(o => o.components).OfType<Collider>())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) == 0)
                {
                    continue;
                }
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
                float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
                Vector3 c = collider.transform.position;
                float[] min = { c.x - collider.size.x / 2, c.y - collider.size.y / 2, c.z - collider.size.z / 2 };
                float[] max = { c.x + collider.size.x / 2, c.y + collider.size.y / 2, c.z + collider.size.z / 2 };
                // Because near starts at 0, a ray that begins inside a box hits that box at its
                // origin; Unity's Raycast does not detect colliders the ray starts inside.
                float near = 0, far = best;
                for (int k = 0; k < 3; k++)
                {
                    if (d[k] == 0)
                    {
                        near = o[k] < min[k] || o[k] > max[k] ? float.MaxValue : near;
                        continue;
                    }
                    float t1 = (min[k] - o[k]) / d[k], t2 = (max[k] - o[k]) / d[k];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far)
                {
                    best = near;
                    found = true;
                    hitInfo.point = ray.origin + ray.direction * near;
                }
            }
            return found;
        }
    }
}

namespace UnityEngine.AI
{
    // Walks straight towards its destination at its speed and stops there.
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            // This stub always returns true, unlike Unity, which returns false when the
            // destination cannot be set.
            return true;
        }

        internal void Walk()
        {
            if (destination == null)
            {
                return;
            }
            Vector3 d = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = d.magnitude <= step ? destination.Value : transform.position + d * (step / d.magnitude);
        }
    }
}
