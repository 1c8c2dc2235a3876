// Stand-in for the Unity engine (UnityEngine): a plain 2D physics with Unity's names. Bodies move by
// their velocity each fixed step, with no gravity, drag or collision response; Engine.cs reports the
// circles that begin to overlap, and Raycast finds the collider that holds a point.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;

        public void AddForce(Vector2 force) => velocity += force * Engine.FixedStep;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>The body on this object or the nearest parent.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
                return null;
            }
        }

        internal abstract bool Holds(Vector2 point);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool Holds(Vector2 point) => (point - (Vector2)transform.position).magnitude <= radius;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override bool Holds(Vector2 point)
        {
            Vector2 d = point - (Vector2)transform.position;
            return Mathf.Abs(d.x) <= size.x / 2 && Mathf.Abs(d.y) <= size.y / 2;
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public ContactPoint2D[] contacts;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics2D
    {
        /// <summary>Hits the first enabled collider on an active object that holds the origin; a miss has a null collider.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (var c in Engine.Live<Collider2D>())
                if (c.enabled && c.Holds(origin)) return new RaycastHit2D { collider = c };
            return default;
        }
    }
}
