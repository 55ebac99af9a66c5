// Stand-in for Unity's physics components (Rigidbody, Collider, BoxCollider, SphereCollider): no solver, only gravity down to the ground at y = 0 and trigger enter/exit from overlapping world boxes.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Moves by its velocity and, with useGravity, falls at 9.81 m/s² until y = 0, unless it is
    /// kinematic or asleep. Setting velocity wakes it, as in Unity.
    /// </summary>
    public class Rigidbody : Component
    {
        internal static readonly List<Rigidbody> all = new List<Rigidbody>();
        [SerializeField]
        private Vector3 m_Velocity;
        private bool sleeping;
        public Vector3 angularVelocity;
        public Vector3 centerOfMass;
        public bool useGravity = true;
        public bool isKinematic;

        public Rigidbody()
        {
            all.Add(this);
        }

        public Vector3 velocity
        {
            set
            {
                m_Velocity = value;
                sleeping = false;
            }
        }

        public void Sleep()
        {
            sleeping = true;
            m_Velocity = Vector3.zero;
            angularVelocity = Vector3.zero;
        }

        internal static void GravityPass()
        {
            all.RemoveAll(r => r.destroyed);
            float dt = Time.deltaTime;
            foreach (Rigidbody body in all.ToArray())
            {
                if (body.sleeping || body.isKinematic || !body.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (body.useGravity)
                {
                    body.m_Velocity.y -= 9.81f * dt;
                }
                Vector3 p = body.transform.position + body.m_Velocity * dt;
                if (body.useGravity && p.y <= 0f)
                {
                    p.y = 0f;
                    body.m_Velocity.y = 0f;
                }
                body.transform.position = p;
            }
        }
    }

    /// <summary>
    /// Triggers are found from world axis-aligned boxes: a pair, one of them a trigger, both enabled
    /// on active objects, gets OnTriggerEnter when the boxes start to overlap and OnTriggerExit when
    /// they stop, on the behaviours of each collider's own object. A pair that stops qualifying
    /// (disabled, deactivated, destroyed) is dropped without OnTriggerExit, as in Unity.
    /// </summary>
    public abstract class Collider : Component
    {
        internal static readonly List<Collider> all = new List<Collider>();
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        public bool enabled = true;
        public bool isTrigger;

        protected Collider()
        {
            all.Add(this);
        }

        /// <summary>
        /// The nearest Rigidbody on this object or its parents; colliders sharing one never trigger
        /// each other.
        /// </summary>
        public Rigidbody attachedRigidbody
        {
            get { return gameObject.GetComponentInParent<Rigidbody>(true); }
        }

        internal abstract Bounds WorldBounds();

        private bool Live
        {
            get { return !destroyed && enabled && gameObject.activeInHierarchy; }
        }

        internal static void TriggerPass()
        {
            all.RemoveAll(c => c.destroyed);
            List<Collider> live = all.FindAll(c => c.Live);
            Bounds[] boxes = new Bounds[live.Count];
            Rigidbody[] bodies = new Rigidbody[live.Count];
            for (int i = 0; i < live.Count; i++)
            {
                boxes[i] = live[i].WorldBounds();
                bodies[i] = live[i].attachedRigidbody;
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i];
                    Collider b = live[j];
                    if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject || bodies[i] != null && bodies[i] == bodies[j])
                    {
                        continue;
                    }
                    if (boxes[i].Intersects(boxes[j]))
                    {
                        now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                    }
                }
            }
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            List<(Collider, Collider)> exited = new List<(Collider, Collider)>();
            foreach ((Collider, Collider) pair in now)
            {
                if (!touching.Contains(pair))
                {
                    entered.Add(pair);
                }
            }
            foreach ((Collider, Collider) pair in touching)
            {
                if (!now.Contains(pair) && pair.Item1.Live && pair.Item2.Live)
                {
                    exited.Add(pair);
                }
            }
            touching = now;
            foreach ((Collider a, Collider b) in entered)
            {
                Tell(a, b, "OnTriggerEnter");
            }
            foreach ((Collider a, Collider b) in exited)
            {
                Tell(a, b, "OnTriggerExit");
            }
        }

        /// <summary>
        /// Each side hears of the other, while both still qualify.
        /// </summary>
        private static void Tell(Collider a, Collider b, string message)
        {
            foreach (Component c in a.gameObject.components.ToArray())
            {
                if (c is Behaviour behaviour && a.Live && b.Live)
                {
                    Engine.Send(behaviour, message, b);
                }
            }
            foreach (Component c in b.gameObject.components.ToArray())
            {
                if (c is Behaviour behaviour && a.Live && b.Live)
                {
                    Engine.Send(behaviour, message, a);
                }
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Bounds WorldBounds()
        {
            return transform.WorldBox(center, size);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Bounds WorldBounds()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
        }
    }
}
