// Stand-in for the Unity engine: plain 2D box physics (Rigidbody2D, BoxCollider2D, Collision2D).
using System;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        public float drag;
        public float angularVelocity;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity = velocity + force * (1 / mass) * (mode == ForceMode2D.Force ? Time.deltaTime : 1);
        }

        public void AddTorque(float torque)
        {
            angularVelocity += torque / mass;
        }

        /// <summary>
        /// Gravity, then drag, then the move over one frame.
        /// </summary>
        internal void Move()
        {
            float dt = Time.deltaTime;
            velocity = (velocity + new Vector2(0, -9.81f) * gravityScale * dt) * Math.Max(0, 1 - drag * dt);
            transform.position = transform.position + (Vector3)(velocity * dt);
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// Half the box, scaled by localScale.
        /// </summary>
        internal Vector2 Extent()
        {
            return new Vector2(Math.Abs(size.x * transform.localScale.x), Math.Abs(size.y * transform.localScale.y)) * 0.5f;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }
}
