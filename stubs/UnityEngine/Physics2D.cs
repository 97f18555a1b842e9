// Stand-in for UnityEngine.Physics2D: the queries and the fixed-step hook where the plain 2D physics runs.
namespace UnityEngine
{
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => default(RaycastHit2D);

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) => default(RaycastHit2D);

        public static Collider2D OverlapPoint(Vector2 point) => null;

        // Called by Engine once a fixed step, after FixedUpdate.
        internal static void FixedStep() { }
    }
}
