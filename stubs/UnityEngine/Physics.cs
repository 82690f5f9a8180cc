// Stand-in for the Unity engine: plain physics, written from what the game's scripts call. Bodies fall
// and come to rest on the boxes under them; overlapping boxes send the trigger and collision messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1;
        internal Vector3 velocity;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        /// <summary>
        /// In this stub the body moves at once. Unity applies MovePosition during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
        /// <summary>
        /// The mode is ignored, so every force acts as an impulse and changes velocity by force
        /// divided by mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force * (1 / mass);
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 min => transform.position + center - size * 0.5f;
        internal Vector3 max => transform.position + center + size * 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        const float gravity = 9.81f, skin = 0.0001f;
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
        static List<BoxCollider> Boxes() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<BoxCollider>()).ToList();
        static bool Overlap(BoxCollider a, BoxCollider b, int skippedAxis) =>
            Enumerable.Range(0, 3).Where(i => i != skippedAxis).All(i => Axis(a.min, i) < Axis(b.max, i) - skin && Axis(b.min, i) < Axis(a.max, i) - skin);

        /// <summary>True when the ray enters a box within maxDistance; a box it starts inside does not count.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            foreach (BoxCollider box in Boxes())
            {
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float o = Axis(origin, i), d = Axis(direction, i), lo = Axis(box.min, i), hi = Axis(box.max, i);
                    inside &= o > lo && o < hi;
                    if (d == 0)
                    {
                        if (o < lo || o > hi) far = -1;
                        continue;
                    }
                    near = System.Math.Max(near, System.Math.Min((lo - o) / d, (hi - o) / d));
                    far = System.Math.Min(far, System.Math.Max((lo - o) / d, (hi - o) / d));
                }
                if (!inside && near <= far) return true;
            }
            return false;
        }

        static bool Live(BoxCollider box) => !box.Dead && box.gameObject.activeInHierarchy;

        internal static void Reset() => touching.Clear();

        internal static void Step()
        {
            List<BoxCollider> boxes = Boxes();
            // In this stub, bodies only fall and land on boxes below them, and nothing stops them
            // sideways or from above. In Unity, solid colliders push bodies apart on every side.
            foreach (Rigidbody body in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Rigidbody>()).Where(b => !b.isKinematic).ToList())
            {
                BoxCollider own = body.GetComponent<BoxCollider>();
                float bottom = own.min.y;
                body.velocity.y -= gravity * Time.deltaTime;
                body.position = body.position + body.velocity * Time.deltaTime;
                if (own.isTrigger || body.velocity.y > 0) continue;
                // Lands on the highest solid box that the fall in this step went through.
                List<float> tops = boxes.Where(b => b != own && !b.isTrigger && Overlap(own, b, 1) && b.max.y <= bottom + skin && b.max.y >= own.min.y).Select(b => b.max.y).ToList();
                if (tops.Count == 0) continue;
                body.position = body.position + new Vector3(0, tops.Max() - own.min.y, 0);
                body.velocity = Vector3.zero;
            }

            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (Overlap(boxes[i], boxes[j], -1))
                        now.Add((boxes[i], boxes[j]));
            // In this stub, messages go to any two overlapping boxes even when neither has a
            // Rigidbody, and OnCollisionStay and OnCollisionExit are never sent. Unity needs a
            // Rigidbody on one side and sends both.
            foreach ((BoxCollider a, BoxCollider b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (!touching.Contains((a, b)))
                {
                    Engine.Send(a.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision { gameObject = b.gameObject });
                    Engine.Send(b.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? a : new Collision { gameObject = a.gameObject });
                }
                else if (trigger)
                {
                    Engine.Send(a.gameObject, "OnTriggerStay", b);
                    Engine.Send(b.gameObject, "OnTriggerStay", a);
                }
            }
            // A box that was destroyed or hidden leaves without a message.
            foreach ((BoxCollider a, BoxCollider b) in touching.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger) && Live(p.Item1) && Live(p.Item2)))
            {
                Engine.Send(a.gameObject, "OnTriggerExit", b);
                Engine.Send(b.gameObject, "OnTriggerExit", a);
            }
            touching = now;
        }
    }
}
