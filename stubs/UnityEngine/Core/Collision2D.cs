// Stand-in for the Unity engine (UnityEngine.Collision2D), not the Unity engine itself.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collision2D(GameObject other, Collider2D collider, Collider2D otherCollider)
        {
            gameObject = other; this.collider = collider; this.otherCollider = otherCollider;
        }
        public GameObject gameObject { get; }
        public Collider2D collider { get; }
        public Collider2D otherCollider { get; }
    }
}
