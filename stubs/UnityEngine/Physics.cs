// Stand-in for Unity's colliders, Rigidbody, Collision, Physics and Physics2D (no simulation: bounds tests only).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        /// <summary>
        /// Size is used as is, with no scale, rotation or center offset of the object; Unity's
        /// bounds are in world space and include them.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(transform.position, size); } }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public override Bounds bounds { get { return new Bounds(transform.position, size); } }
    }

    // Data only: AddForce changes velocity (mass 1) and nothing moves it.
    public class Rigidbody : Component
    {
        public float drag { get; set; }
        public Vector3 velocity { get; set; }
        /// <summary>
        /// Velocity changes at once by force times a fixed 1/60 s, and drag is never read; Unity
        /// applies a force at the next physics step.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
    }

    public class Collision
    {
        internal Collision(GameObject other, Collider collider) { gameObject = other; this.collider = collider; }
        public GameObject gameObject { get; }
        public Collider collider { get; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        // The enabled 3D collider on an active object whose bounds hold the ray's x and y; nearest (smallest z) first.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (GameObject go in Engine.Live())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (!(c is Collider col) || !col.enabled) continue;
                    Bounds b = col.bounds;
                    // ray.direction is never read, so a collider behind the origin is hit too,
                    // unlike Unity's forward-only cast.
                    float distance = System.Math.Abs(b.center.z - ray.origin.z);
                    if (!b.ContainsXY(ray.origin) || distance > maxDistance || (found && b.center.z >= hitInfo.point.z)) continue;
                    hitInfo = new RaycastHit { collider = col, point = new Vector3(ray.origin.x, ray.origin.y, b.center.z) };
                    found = true;
                }
            }
            return found;
        }
    }

    public static class Physics2D
    {
        // The enabled 2D collider on an active object whose bounds hold the point; topmost (smallest z) first.
        public static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D best = null;
            foreach (GameObject go in Engine.Live())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is Collider2D col && col.enabled && col.bounds.ContainsXY(point)
                        && (best == null || col.transform.position.z < best.transform.position.z)) best = col;
            }
            return best;
        }
    }
}
