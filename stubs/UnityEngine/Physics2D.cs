// Stand-in for UnityEngine.Physics2D: plain 2D physics over box colliders (ray, line and point queries; a fixed step that moves bodies, pushes them out of colliders and sends the trigger and collision messages).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        // Shapes closer than this touch (Unity's default contact offset); a body moves at most maxMove between push-outs.
        const float skin = 0.01f, maxMove = 0.05f;

        // A collider's world rectangle: centre, unit axes, half extents.
        internal struct Shape
        {
            public Vector2 c, ax, ay;
            public float hx, hy;

            public Vector2 Extents => new Vector2(hx * Mathf.Abs(ax.x) + hy * Mathf.Abs(ay.x), hx * Mathf.Abs(ax.y) + hy * Mathf.Abs(ay.y));
            public bool Contains(Vector2 p) => Mathf.Abs(Dot(p - c, ax)) <= hx && Mathf.Abs(Dot(p - c, ay)) <= hy;
            public float Radius(Vector2 n) => hx * Mathf.Abs(Dot(ax, n)) + hy * Mathf.Abs(Dot(ay, n));

            // Separating axes: the smallest overlap (negative = gap) and its normal pointing from this shape to the other.
            public float Overlap(Shape o, out Vector2 normal)
            {
                float best = float.MaxValue;
                normal = Vector2.up;
                foreach (Vector2 n in new[] { ax, ay, o.ax, o.ay })
                {
                    float d = Dot(o.c - c, n);
                    float overlap = Radius(n) + o.Radius(n) - Mathf.Abs(d);
                    if (overlap < best)
                    {
                        best = overlap;
                        normal = d < 0f ? -n : n;
                    }
                }
                return best;
            }

            public bool Raycast(Vector2 origin, Vector2 dir, float maxDistance, out float distance, out Vector2 normal)
            {
                distance = 0f;
                normal = -dir;
                if (Contains(origin)) return true;
                float exit = maxDistance;
                distance = -1f;
                Vector2[] axes = { ax, ay };
                float[] halves = { hx, hy };
                for (int i = 0; i < 2; i++)
                {
                    float p = Dot(origin - c, axes[i]), d = Dot(dir, axes[i]);
                    if (Mathf.Abs(d) < 1e-9f)
                    {
                        if (Mathf.Abs(p) > halves[i]) return false;
                        continue;
                    }
                    float t1 = (-halves[i] - p) / d, t2 = (halves[i] - p) / d;
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    if (t1 > distance)
                    {
                        distance = t1;
                        normal = d > 0f ? -axes[i] : axes[i];
                    }
                    exit = Mathf.Min(exit, t2);
                }
                return distance >= 0f && distance <= exit;
            }
        }

        class Contact
        {
            public Collider2D a, b;
            public Rigidbody2D bodyA, bodyB;
            public bool trigger;
        }

        // A collider this step: its body, and its world shape kept up to date as the body moves.
        class Entry
        {
            public Collider2D col;
            public Rigidbody2D rb;
            public Body body;
            public Shape shape;
            public Vector2 ext;

            public void Refresh()
            {
                shape = col.WorldShape();
                ext = shape.Extents;
            }

            public bool Near(Entry o, float margin) => Mathf.Abs(o.shape.c.x - shape.c.x) < ext.x + o.ext.x + margin && Mathf.Abs(o.shape.c.y - shape.c.y) < ext.y + o.ext.y + margin;
        }

        // A dynamic body; inverse mass 0 when its position is frozen.
        class Body
        {
            public Rigidbody2D rb;
            public float invMass, invInertia;
            public bool supported;
            public List<Entry> entries = new List<Entry>();

            public void Move(Vector2 delta, float degrees)
            {
                Physics2D.Move(rb, delta, degrees);
                foreach (Entry e in entries) e.Refresh();
            }
        }

        static Dictionary<(int, int), Contact> touching = new Dictionary<(int, int), Contact>();

        internal static void Reset()
        {
            touching.Clear();
            gravity = new Vector2(0f, -9.81f);
        }

        static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

        static bool Hits(Collider2D col, int layerMask) => col.enabled && (layerMask & (1 << col.gameObject.layer)) != 0;

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = default(RaycastHit2D);
            Vector2 dir = direction.normalized;
            foreach (Collider2D col in Object.FindObjectsOfType<Collider2D>())
                if (Hits(col, layerMask) && col.WorldShape().Raycast(origin, dir, distance, out float d, out Vector2 n) && (best.collider == null || d < best.distance))
                    best = new RaycastHit2D { collider = col, point = origin + dir * d, normal = n, distance = d };
            return best;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) => Raycast(start, end - start, (end - start).magnitude, layerMask);

        // Unity's default mask: every layer but 2 (Ignore Raycast).
        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (Collider2D col in Object.FindObjectsOfType<Collider2D>())
                if (Hits(col, ~(1 << 2)) && col.WorldShape().Contains(point)) return col;
            return null;
        }

        // Called by Engine once a fixed step, after FixedUpdate.
        internal static void FixedStep()
        {
            float dt = Time.fixedDeltaTime;
            Dictionary<Rigidbody2D, Body> bodies = new Dictionary<Rigidbody2D, Body>();
            float fastest = 0f;
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (!rb.isKinematic)
                {
                    rb.velocity += (gravity * rb.gravityScale + rb.force / rb.mass) * dt;
                    rb.angularVelocity += rb.torque / rb.inertia * Mathf.Rad2Deg * dt;
                    rb.velocity *= 1f / (1f + dt * rb.drag);
                    rb.angularVelocity *= 1f / (1f + dt * rb.angularDrag);
                }
                rb.force = Vector2.zero;
                rb.torque = 0f;
                rb.ApplyConstraints();
                if (rb.isKinematic) Move(rb, rb.velocity * dt, rb.angularVelocity * dt);
                else
                {
                    bool frozen = (rb.constraints & RigidbodyConstraints2D.FreezePosition) == RigidbodyConstraints2D.FreezePosition;
                    bool fixedAngle = (rb.constraints & RigidbodyConstraints2D.FreezeRotation) != 0;
                    bodies[rb] = new Body { rb = rb, invMass = frozen ? 0f : 1f / rb.mass, invInertia = fixedAngle ? 0f : 1f / rb.inertia };
                    fastest = Mathf.Max(fastest, rb.velocity.magnitude);
                }
            }
            List<Entry> entries = new List<Entry>();
            foreach (Collider2D col in Object.FindObjectsOfType<Collider2D>())
            {
                if (!col.enabled) continue;
                Entry e = new Entry { col = col, rb = col.attachedRigidbody };
                if (e.rb != null && bodies.TryGetValue(e.rb, out e.body)) e.body.entries.Add(e);
                e.Refresh();
                entries.Add(e);
            }

            int steps = Mathf.Clamp((int)Mathf.Ceil(fastest * dt / maxMove), 1, 32);
            Vector2 down = gravity.normalized;
            List<Body> order = new List<Body>(bodies.Values);
            for (int s = 0; s < steps; s++)
            {
                foreach (Body body in order) body.Move(body.rb.velocity * dt / steps, body.rb.angularVelocity * dt / steps);
                // Lowest first, so that a body resting on a supported one treats it as ground; repeated so stacks settle.
                order.Sort((x, y) => Dot(y.rb.transform.position, down).CompareTo(Dot(x.rb.transform.position, down)));
                for (int pass = 0; pass < 8; pass++)
                {
                    bool changed = false;
                    foreach (Body body in order) body.supported = false;
                    foreach (Body body in order) changed |= Resolve(body, entries, down);
                    if (!changed) break;
                }
            }

            // Touching pairs: triggers need a body on one side, collisions a dynamic body; a body's own colliders never pair.
            Dictionary<(int, int), Contact> now = new Dictionary<(int, int), Contact>();
            foreach (Entry a in entries)
            {
                if (a.rb == null) continue;
                foreach (Entry b in entries)
                {
                    bool trigger = a.col.isTrigger || b.col.isTrigger;
                    if (a.rb == b.rb || !trigger && a.body == null && b.body == null) continue;
                    (int, int) key = a.col.instanceId < b.col.instanceId ? (a.col.instanceId, b.col.instanceId) : (b.col.instanceId, a.col.instanceId);
                    if (now.ContainsKey(key) || !a.Near(b, skin) || a.shape.Overlap(b.shape, out _) < -skin) continue;
                    now[key] = new Contact { a = a.col, b = b.col, bodyA = a.rb, bodyB = b.rb, trigger = trigger };
                }
            }
            Dictionary<(int, int), Contact> before = touching;
            touching = now;
            foreach (var pair in before)
                if (!now.ContainsKey(pair.Key)) Send(pair.Value, "Exit");
            foreach (var pair in now) Send(pair.Value, before.ContainsKey(pair.Key) ? "Stay" : "Enter");
        }

        static void Move(Rigidbody2D rb, Vector2 delta, float degrees)
        {
            if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) delta.x = 0f;
            if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) delta.y = 0f;
            if ((rb.constraints & RigidbodyConstraints2D.FreezeRotation) != 0) degrees = 0f;
            Transform t = rb.transform;
            if (delta.x != 0f || delta.y != 0f) t.position += (Vector3)delta;
            if (degrees != 0f) t.rotation = Quaternion.Euler(0f, 0f, degrees) * t.rotation;
        }

        // Pushes a body out of the solid colliders it overlaps, deepest first, and takes away its speed into them (no
        // bounce); true if it moved.
        static bool Resolve(Body body, List<Entry> entries, Vector2 down)
        {
            List<(float depth, Entry mine, Entry other)> hits = new List<(float, Entry, Entry)>();
            foreach (Entry mine in body.entries)
                if (!mine.col.isTrigger)
                    foreach (Entry other in entries)
                    {
                        if (other.col.isTrigger || other.rb == body.rb || !mine.Near(other, 0f)) continue;
                        float depth = mine.shape.Overlap(other.shape, out _);
                        if (depth > 0f) hits.Add((depth, mine, other));
                    }
            hits.Sort((x, y) => y.depth.CompareTo(x.depth));
            bool changed = false;
            Rigidbody2D rb = body.rb;
            foreach (var (_, mine, other) in hits)
            {
                // n points from this body to the other; a supported body below counts as ground.
                float depth = mine.shape.Overlap(other.shape, out Vector2 n);
                bool below = Dot(n, down) > 0.7f;
                float invOther = other.body == null || below && other.body.supported ? 0f : other.body.invMass, total = body.invMass + invOther;
                if (depth <= 0f || total == 0f) continue;
                if (below && invOther == 0f) body.supported = true;
                changed = true;
                // Where the shapes touch, about this body's origin: an off-centre contact also turns it (a box on a
                // corner tips over).
                Vector2 r = ContactPoint(mine.shape, other.shape, n) - (Vector2)rb.transform.position;
                body.Move(-n * depth * body.invMass / total, 0f);
                if (invOther > 0f) other.body.Move(n * depth * invOther / total, 0f);
                float spin = rb.angularVelocity * Mathf.Deg2Rad, rn = r.x * n.y - r.y * n.x;
                Vector2 atContact = rb.velocity + new Vector2(-spin * r.y, spin * r.x);
                float approach = Dot(atContact - (other.rb == null ? Vector2.zero : other.rb.velocity), n);
                if (approach <= 0f) continue;
                float impulse = approach / (total + rn * rn * body.invInertia);
                rb.velocity -= n * impulse * body.invMass;
                rb.angularVelocity -= rn * impulse * body.invInertia * Mathf.Rad2Deg;
                rb.ApplyConstraints();
                if (invOther == 0f) continue;
                other.rb.velocity += n * impulse * invOther;
                other.rb.ApplyConstraints();
            }
            return changed;
        }

        // The corners of each box inside the other, weighted by how deep they are along n (from a to b) and a little
        // more, so that a box lying flat is held at its middle.
        static Vector2 ContactPoint(Shape a, Shape b, Vector2 n)
        {
            Vector2 sum = Vector2.zero;
            float weight = 0f;
            foreach (var (corner, depth) in Corners(a, b, n).Concat(Corners(b, a, -n)))
            {
                sum += corner * depth;
                weight += depth;
            }
            return weight > 0f ? sum / weight : a.c + n * a.Radius(n);
        }

        static IEnumerable<(Vector2, float)> Corners(Shape a, Shape b, Vector2 n)
        {
            for (int i = 0; i < 4; i++)
            {
                Vector2 corner = a.c + a.ax * (i < 2 ? a.hx : -a.hx) + a.ay * (i % 2 == 0 ? a.hy : -a.hy);
                if (b.Contains(corner)) yield return (corner, Mathf.Max(Dot(corner - b.c, n) + b.Radius(n), 0f) + 0.05f);
            }
        }

        // To the scripts on the collider's object and, if apart, on its body's object (disabled scripts too, as Unity).
        static void Send(Contact c, string phase)
        {
            if (c.trigger)
            {
                SendTo(c.a, c.bodyA, "OnTrigger" + phase + "2D", c.b);
                SendTo(c.b, c.bodyB, "OnTrigger" + phase + "2D", c.a);
            }
            else
            {
                SendTo(c.a, c.bodyA, "OnCollision" + phase + "2D", new Collision2D { collider = c.b, otherCollider = c.a, rigidbody = c.bodyB });
                SendTo(c.b, c.bodyB, "OnCollision" + phase + "2D", new Collision2D { collider = c.a, otherCollider = c.b, rigidbody = c.bodyA });
            }
        }

        static void SendTo(Collider2D col, Rigidbody2D body, string message, object arg)
        {
            GameObject go = col.gameObject;
            foreach (GameObject target in new[] { go, body == null || body.gameObject == go ? null : body.gameObject })
            {
                if (target == null || !target.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>()) Engine.Send(mb, message, arg);
            }
        }
    }
}
