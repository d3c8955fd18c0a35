// Stand-in for the Unity engine's physics: box colliders that send OnTriggerEnter / OnCollisionEnter once
// per start of overlap, each fixed step. No gravity and no pushing apart.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>The world box round the collider's eight corners.</summary>
        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1));
                Vector3 p = transform.TransformPoint(corner);
                min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
                max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    internal static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Step()
        {
            List<BoxCollider> boxes = Host.Live<BoxCollider>();
            Vector3[] min = new Vector3[boxes.Count], max = new Vector3[boxes.Count];
            bool[] body = new bool[boxes.Count];
            for (int i = 0; i < boxes.Count; i++)
            {
                boxes[i].WorldBox(out min[i], out max[i]);
                for (Transform t = boxes[i].transform; t != null && !body[i]; t = t.parent)
                {
                    body[i] = t.GetComponent<Rigidbody>() != null;
                }
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    // The boxes compared are the axis-aligned world bounds of possibly rotated
                    // boxes, so rotated boxes can meet here where Unity's oriented box colliders
                    // would not.
                    if (!(body[i] || body[j]) || !Overlap(min[i], max[i], min[j], max[j])) continue;
                    BoxCollider a = boxes[i], b = boxes[j];
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // isKinematic is never read, so two kinematic bodies still get
                    // OnCollisionEnter, unlike Unity, which sends no collision messages between
                    // two kinematic bodies.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Tell(a, "OnTriggerEnter", b);
                        Tell(b, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Tell(a, "OnCollisionEnter", new Collision { collider = b });
                        Tell(b, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            }
            touching = now;
        }

        static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
        {
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        static void Tell(Collider receiver, string message, object arg)
        {
            if (!Host.IsLive(receiver.gameObject)) return;
            foreach (Component c in receiver.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour) Host.Send(c, message, false, arg);
            }
        }
    }
}
