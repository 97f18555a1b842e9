// Stand-ins for UnityEngine's 2D physics components (Rigidbody2D, colliders, joints, material) and collision data; Physics2D.cs moves bodies.
namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    [System.Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

    public class PhysicsMaterial2D : Object { }

    public class Rigidbody2D : Component
    {
        [System.NonSerialized] public Vector2 velocity;
        // Degrees a second about z.
        [System.NonSerialized] public float angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public float gravityScale = 1f;
        public bool isKinematic;
        RigidbodyConstraints2D frozen;
        // Setting them stops the frozen axes at once.
        public RigidbodyConstraints2D constraints
        {
            get { return frozen; }
            set { frozen = value; ApplyConstraints(); }
        }
        // Forces wait for the next physics step; impulses change the velocity at once.
        [System.NonSerialized] internal Vector2 force;
        [System.NonSerialized] internal float torque;

        // Degrees about z, the body's transform rotation.
        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set { transform.rotation = Quaternion.Euler(0f, 0f, value); }
        }

        // About the body's origin: its solid box colliders share the mass by area.
        internal float inertia
        {
            get
            {
                float area = 0f, sum = 0f;
                Vector2 origin = transform.position;
                foreach (BoxCollider2D col in GetComponentsInChildren<BoxCollider2D>())
                {
                    if (col.isTrigger || !col.enabled || col.attachedRigidbody != this) continue;
                    Physics2D.Shape s = col.WorldShape();
                    float a = 4f * s.hx * s.hy;
                    area += a;
                    sum += a * ((s.hx * s.hx + s.hy * s.hy) / 3f + (s.c - origin).sqrMagnitude);
                }
                return area > 0f && sum > 0f ? mass * sum / area : mass;
            }
        }

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            if (mode == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
            ApplyConstraints();
        }

        public void AddTorque(float t, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            if (mode == ForceMode2D.Impulse) angularVelocity += t / inertia * Mathf.Rad2Deg;
            else torque += t;
            ApplyConstraints();
        }

        internal void ApplyConstraints()
        {
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0f;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0f;
            if ((constraints & RigidbodyConstraints2D.FreezeRotation) != 0) angularVelocity = 0f;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;

        // The Rigidbody2D on this object or the nearest parent.
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        // The nearest point of the collider's shape to a position.
        public virtual Vector2 ClosestPoint(Vector2 position) => transform.TransformPoint(offset);

        internal virtual Physics2D.Shape WorldShape() => new Physics2D.Shape { c = transform.TransformPoint(offset), ax = Vector2.right, ay = Vector2.up };
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Vector2 ClosestPoint(Vector2 position)
        {
            Vector2 p = transform.InverseTransformPoint(position);
            Vector2 half = size / 2f;
            return transform.TransformPoint(new Vector2(Mathf.Clamp(p.x, offset.x - half.x, offset.x + half.x), Mathf.Clamp(p.y, offset.y - half.y, offset.y + half.y)));
        }

        // The box through the transform's position, rotation and lossy scale.
        internal override Physics2D.Shape WorldShape()
        {
            Vector2 c = transform.TransformPoint(offset);
            Vector2 ex = (Vector2)transform.TransformPoint(offset + new Vector2(size.x / 2f, 0f)) - c;
            Vector2 ey = (Vector2)transform.TransformPoint(offset + new Vector2(0f, size.y / 2f)) - c;
            float hx = ex.magnitude, hy = ey.magnitude;
            Vector2 ax = hx > 0f ? ex / hx : hy > 0f ? new Vector2(ey.y, -ey.x) / hy : Vector2.right;
            Vector2 ay = hy > 0f ? ey / hy : new Vector2(-ax.y, ax.x);
            return new Physics2D.Shape { c = c, ax = ax, ay = ay, hx = hx, hy = hy };
        }
    }

    // Joints act on their own dynamic body once a fixed step, before it moves.
    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;

        internal void Step()
        {
            Rigidbody2D rb = GetComponent<Rigidbody2D>();
            if (rb == null || rb.isKinematic || connectedBody == null || connectedBody == rb) return;
            Vector2 d = rb.transform.position - connectedBody.transform.position;
            if (d.magnitude > 1e-5f) Act(rb, d.magnitude, d / d.magnitude);
        }

        // length: from the connected body to this one; n: that way.
        internal virtual void Act(Rigidbody2D rb, float length, Vector2 n) { }
    }

    // Keeps its body at the distance it had from the connected body at the first step, free to swing about it.
    public class HingeJoint2D : Joint2D
    {
        [System.NonSerialized] float distance = -1f;

        internal override void Act(Rigidbody2D rb, float length, Vector2 n)
        {
            if (distance < 0f) distance = length;
            rb.transform.position += (Vector3)(n * (distance - length));
            float away = Vector2.Dot(rb.velocity - connectedBody.velocity, n);
            rb.velocity -= n * away;
        }
    }

    // Pulls its body and the connected one towards its distance apart, as a spring of that frequency (Hz) on its body's mass.
    public class SpringJoint2D : Joint2D
    {
        public float frequency = 1f;
        public float dampingRatio;
        public float distance = 1f;

        internal override void Act(Rigidbody2D rb, float length, Vector2 n)
        {
            float w = 2f * Mathf.PI * frequency;
            float pull = rb.mass * w * (w * (length - distance) + 2f * dampingRatio * Vector2.Dot(rb.velocity - connectedBody.velocity, n));
            rb.AddForce(-n * pull);
            connectedBody.AddForce(n * pull);
        }
    }

    // Told to each side: collider and rigidbody are the other side's, otherCollider is its own.
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }
}
