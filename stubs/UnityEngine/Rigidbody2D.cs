// Stand-ins for UnityEngine's 2D physics components (Rigidbody2D, colliders, joints, material) and collision data; Physics2D.cs moves bodies.
namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    [System.Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

    public class PhysicsMaterial2D : Object { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
        // Forces and impulses wait for the next physics step.
        [System.NonSerialized] internal Vector2 force, impulse;
        [System.NonSerialized] internal float torque, angularImpulse;

        // Degrees about z, the body's transform rotation.
        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set { transform.rotation = Quaternion.Euler(0f, 0f, value); }
        }

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) impulse += f;
            else force += f;
        }

        public void AddTorque(float t, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) angularImpulse += t;
            else torque += t;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;

        // The nearest point of the collider's shape to a position.
        public virtual Vector2 ClosestPoint(Vector2 position) => transform.TransformPoint(offset);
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
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class HingeJoint2D : Joint2D { }

    public class SpringJoint2D : Joint2D
    {
        public float frequency = 1f;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }
}
