// Stand-in for Unity's physics: rigidbodies fall and move, and boxes report the overlaps they begin
// (OnTriggerEnter or OnCollisionEnter) to the scripts of both objects. Rotation is not modelled.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 Min => transform.position + Vector3.Scale(center - size * 0.5f, transform.localScale);
        internal Vector3 Max => transform.position + Vector3.Scale(center + size * 0.5f, transform.localScale);
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        static readonly Vector3 Gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(BoxCollider, BoxCollider)> Touching;

        /// <summary>
        /// Bodies move but are never pushed apart, and only Enter messages are sent; Unity also
        /// resolves collisions and sends Stay and Exit messages.
        /// </summary>
        internal static void Step()
        {
            GameObject[] active = Engine.Active().ToArray();
            BoxCollider[] boxes = active.SelectMany(g => g.Components.OfType<BoxCollider>()).ToArray();
            HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (Rigidbody body in active.SelectMany(g => g.Components.OfType<Rigidbody>()))
            {
                if (body.useGravity)
                    body.velocity += Gravity * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
                foreach (BoxCollider mine in body.gameObject.Components.OfType<BoxCollider>())
                    foreach (BoxCollider other in boxes.Where(b => b.gameObject != body.gameObject && Overlap(mine, b)))
                    {
                        var pair = RuntimeHelpers.GetHashCode(mine) < RuntimeHelpers.GetHashCode(other) ? (mine, other) : (other, mine);
                        if (touching.Add(pair) && Touching?.Contains(pair) != true)
                        {
                            Enter(mine, other);
                            Enter(other, mine);
                        }
                    }
            }
            Touching = touching;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
        }

        static void Enter(BoxCollider to, BoxCollider from)
        {
            foreach (MonoBehaviour script in to.gameObject.Components.OfType<MonoBehaviour>())
            {
                if (to.isTrigger || from.isTrigger)
                    Engine.Send(script, "OnTriggerEnter", from);
                else
                    Engine.Send(script, "OnCollisionEnter", new Collision { gameObject = from.gameObject });
            }
        }
    }
}
