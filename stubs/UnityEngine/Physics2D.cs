// A stand-in for the Unity engine's 2D physics: bodies, circle colliders and the one query the scripts make.
// The host's physics step (Host.cs) moves the bodies and sends the trigger messages.
using System.Linq;
using UnityHost;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float drag;
        public bool isKinematic;
        internal Vector3 force;
        internal Vector3? target;

        public void MovePosition(Vector2 position) => target = position;
        public void AddForce(Vector2 force) => this.force += force;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual float worldRadius => 0f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        // The radius scales with the object's scale.
        internal override float worldRadius
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return radius * Mathf.Max(System.Math.Abs(scale.x), System.Math.Abs(scale.y));
            }
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Host.Colliders().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && ((Vector3)point - c.transform.position).magnitude < radius + c.worldRadius);
    }
}
