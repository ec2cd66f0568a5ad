// Stand-in for Unity's 2D physics (UnityEngine): Physics2D.Raycast against box colliders, RaycastHit2D, Collider2D,
// BoxCollider2D and Rigidbody2D. No simulation runs: a body keeps the velocities set on it.
namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static,
    }

    public class Rigidbody2D : Component
    {
        [SerializeField] private Vector2 m_Velocity;
        [SerializeField] private float m_AngularVelocity;
        [SerializeField] private RigidbodyType2D m_BodyType;

        /// <summary>A static body does not move: its velocities stay zero.</summary>
        public Vector2 velocity
        {
            get => m_Velocity;
            set => m_Velocity = m_BodyType == RigidbodyType2D.Static ? Vector2.zero : value;
        }

        public float angularVelocity
        {
            get => m_AngularVelocity;
            set => m_AngularVelocity = m_BodyType == RigidbodyType2D.Static ? 0f : value;
        }

        /// <summary>Making the body Static stops it.</summary>
        public RigidbodyType2D bodyType
        {
            get => m_BodyType;
            set
            {
                m_BodyType = value;
                if (value != RigidbodyType2D.Static) return;
                m_Velocity = Vector2.zero;
                m_AngularVelocity = 0f;
            }
        }
    }

    public abstract class Collider2D : Behaviour
    {
        [SerializeField] private Vector2 m_Offset;

        public Vector2 offset
        {
            get => m_Offset;
            set => m_Offset = value;
        }

        /// <summary>The distance along the unit direction at which the ray enters the collider, 0 from inside.</summary>
        internal abstract bool Cast(Vector2 origin, Vector2 direction, float distance, out float hitDistance);
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = Vector2.one;

        public Vector2 size
        {
            get => m_Size;
            set => m_Size = value;
        }

        /// <summary>An axis-aligned box around the position plus the scaled offset, its size scaled by lossyScale.</summary>
        internal override bool Cast(Vector2 origin, Vector2 direction, float distance, out float hitDistance)
        {
            Vector2 scale = transform.lossyScale;
            var center = (Vector2)transform.position + Vector2.Scale(offset, scale);
            var half = new Vector2(Mathf.Abs(m_Size.x * scale.x), Mathf.Abs(m_Size.y * scale.y)) / 2f;
            float enter = 0f, exit = distance;
            hitDistance = 0f;
            if (!Slab(origin.x, direction.x, center.x - half.x, center.x + half.x, ref enter, ref exit)) return false;
            if (!Slab(origin.y, direction.y, center.y - half.y, center.y + half.y, ref enter, ref exit)) return false;
            hitDistance = enter;
            return true;
        }

        private static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (direction == 0f) return origin >= min && origin <= max;
            float t0 = (min - origin) / direction, t1 = (max - origin) / direction;
            enter = Mathf.Max(enter, Mathf.Min(t0, t1));
            exit = Mathf.Min(exit, Mathf.Max(t0, t1));
            return enter <= exit;
        }
    }

    public struct RaycastHit2D
    {
        internal Collider2D m_Collider;
        internal Vector2 m_Point;
        internal float m_Distance;

        /// <summary>Null on a miss.</summary>
        public Collider2D collider => m_Collider;
        public Vector2 point => m_Point;
        public float distance => m_Distance;
        public Transform transform => m_Collider != null ? m_Collider.transform : null;
    }

    public static class Physics2D
    {
        /// <summary>The nearest enabled box collider of an active object on a layer of the mask that the ray meets
        /// within the distance; a ray starting inside a collider hits it at the origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            var length = direction.magnitude;
            if (length == 0f || distance < 0f) return hit;
            var unit = direction / length;
            foreach (Collider2D collider in Engine.FindComponents(typeof(Collider2D), false))
            {
                if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0) continue;
                if (!collider.Cast(origin, unit, distance, out var d) || (hit.m_Collider != null && d >= hit.m_Distance)) continue;
                hit.m_Collider = collider;
                hit.m_Distance = d;
                hit.m_Point = origin + unit * d;
            }
            return hit;
        }
    }
}
