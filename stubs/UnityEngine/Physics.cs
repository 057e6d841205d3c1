// Stand-in for the Unity engine, which can't be had here: vectors and a small 2D physics of
// bodies and boxes, written from the calls that the scripts in src/ and the example host make.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;

        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override bool Equals(object other) => other is Vector2 v && v == this;

        public override int GetHashCode() => (x, y).GetHashCode();

        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00})");
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
    }

    public static class Mathf {
        public static float Abs(float f) => Math.Abs(f);
    }

    public struct LayerMask {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    /// <summary>
    /// A body of mass 1: gravity, its velocity and the forces added since the last step move it.
    /// </summary>
    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float gravityScale = 1;
        internal Vector2 force;

        public void AddForce(Vector2 added) => force = force + added;
    }

    /// <summary>
    /// A box of the given size centred on the object.
    /// </summary>
    public class Collider2D : Component {
        public Vector2 size = Vector2.one;
        public bool isTrigger;

        /// <summary>
        /// How far apart on each axis this box and a box of that size at that centre are (zero
        /// where they overlap).
        /// </summary>
        internal Vector2 Gap(Vector2 centre, Vector2 otherSize) {
            return new Vector2(Math.Max(Math.Abs(centre.x - transform.position.x) - (size.x + otherSize.x) / 2, 0),
                Math.Max(Math.Abs(centre.y - transform.position.y) - (size.y + otherSize.y) / 2, 0));
        }

        internal bool Overlaps(Collider2D other) => Gap(other.transform.position, other.size) == Vector2.zero;
    }

    public class Collision {
        public GameObject gameObject;
    }

    public static class Physics2D {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// A box on one of the mask's layers within the radius of the point, or null.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) {
            foreach (var c in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0)) {
                var gap = c.Gap(point, Vector2.zero);
                if (gap.x * gap.x + gap.y * gap.y <= radius * radius) {
                    return c;
                }
            }
            return null;
        }

        static List<Collider2D> Colliders() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).ToList();

        /// <summary>
        /// Moves each body, lands a falling box on top of a still, solid box, and tells both objects
        /// when a box starts or stops overlapping a trigger.
        /// </summary>
        internal static void Step(float dt) {
            var colliders = Colliders();
            var grounds = colliders.Where(c => !c.isTrigger && !c.GetComponent<Rigidbody2D>()).ToList();
            foreach (var body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b)) {
                body.velocity = body.velocity + (gravity * body.gravityScale + body.force) * dt;
                body.force = Vector2.zero;
                var before = body.transform.position;
                body.transform.position = before + (Vector3)(body.velocity * dt);
                var box = body.GetComponent<Collider2D>();
                if (!box || box.isTrigger || body.velocity.y > 0) {
                    continue;
                }
                foreach (var ground in grounds) {
                    float top = ground.transform.position.y + ground.size.y / 2;
                    var now = body.transform.position;
                    if (before.y - box.size.y / 2 >= top - 0.001f && now.y - box.size.y / 2 < top && ground.Gap(now, box.size).x == 0) {
                        body.transform.position = new Vector3(now.x, top + box.size.y / 2, now.z);
                        body.velocity.y = 0;
                    }
                }
            }
            foreach (var a in colliders) {
                foreach (var b in colliders.Where(b => b != a && (a.isTrigger || b.isTrigger) && (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()))) {
                    bool overlapping = a.Overlaps(b);
                    if (overlapping ? touching.Add((a, b)) : touching.Remove((a, b))) {
                        foreach (var behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList()) {
                            Engine.Send(behaviour, overlapping ? "OnTriggerEnter2D" : "OnTriggerExit2D", b);
                        }
                    }
                }
            }
        }
    }
}
