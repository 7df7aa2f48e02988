// Stand-in for UnityEngine's 2D physics components (colliders, Rigidbody2D) and the few 3D query types the scripts
// name; no solver: bodies keep the state scripts give them, 3D raycasts hit only axis-aligned BoxColliders, the host
// delivers triggers and collisions. Not the Unity engine.
namespace UnityEngine
{
    /// <summary>
    /// Components here hold only the state scripts set on them. Physics.Raycast checks each enabled
    /// BoxCollider the scene lookup returns, clips the ray against the three axis slabs of the
    /// scaled box, and keeps the nearest entry point in front of the origin. The hit normal points
    /// against the ray on the axis it entered through.
    /// </summary>
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        // The nearest active, enabled BoxCollider the ray enters (rotation ignored).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.PositiveInfinity;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled) continue;
                Vector3 s = box.transform.lossyScale, c = box.transform.position + Vector3.Scale(box.center, s);
                Vector3 h = Vector3.Scale(box.size, s) * 0.5f;
                float near = float.NegativeInfinity, far = float.PositiveInfinity; int axis = 0;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float o = ray.origin[i] - c[i], d = ray.direction[i], e = Mathf.Abs(h[i]);
                    if (Mathf.Abs(d) < 1e-8f) { if (Mathf.Abs(o) > e) near = float.PositiveInfinity; continue; }
                    float t1 = (-e - o) / d, t2 = (e - o) / d;
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    if (t1 > near) { near = t1; axis = i; }
                    far = Mathf.Min(far, t2);
                }
                if (near > far || near < 0f || near >= best) continue;
                best = near;
                Vector3 normal = Vector3.zero;
                normal[axis] = -Mathf.Sign(ray.direction[axis]);
                hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, normal = normal };
            }
            return best < float.PositiveInfinity;
        }
    }
}
