// Stand-in for UnityEngine's 2D physics bodies, 2D colliders and queries (no simulation; the engine is not here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    [Flags] public enum RigidbodyConstraints2D { None = 0, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        public RigidbodyType2D bodyType;
        public RigidbodyConstraints2D constraints;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public virtual Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.zero);
        // Nothing is simulated: an overlap finds the other active colliders whose bounds meet this one's where they were put.
        public int OverlapCollider(ContactFilter2D filter, Collider2D[] results)
        {
            var found = Overlaps();
            for (int i = 0; i < found.Count && i < results.Length; i++) results[i] = found[i];
            return Math.Min(found.Count, results.Length);
        }
        public int OverlapCollider(ContactFilter2D filter, List<Collider2D> results) { results.Clear(); results.AddRange(Overlaps()); return results.Count; }
        /// <summary>
        /// The filter argument is ignored and only bounds boxes are compared, so layers and
        /// triggers do not narrow the result here, unlike Unity, which applies the ContactFilter2D.
        /// </summary>
        List<Collider2D> Overlaps() => new List<Collider2D>(Array.FindAll(FindObjectsOfType<Collider2D>(), c => c != this && c.enabled && bounds.Intersects(c.bounds)));
        /// <summary>
        /// The point is tested against the bounds box, so a circle counts as its enclosing square,
        /// unlike Unity, which tests the collider's real shape.
        /// </summary>
        public bool OverlapPoint(Vector2 point) => bounds.Contains(new Vector3(point.x, point.y, bounds.center.z));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override Bounds bounds { get { var s = transform.lossyScale; return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y))); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public override Bounds bounds { get { var s = transform.lossyScale; var r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); return new Bounds(transform.TransformPoint(offset), new Vector3(2 * r, 2 * r)); } }
    }

    public struct ContactFilter2D
    {
    }

    public struct RaycastHit2D
    {
        public float distance;
        public Collider2D collider { get; set; }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider != null ? collider.gameObject : null;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        // Nothing is simulated, so casts hit nothing; overlaps compare where colliders were put.
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => default;
        public static int OverlapCollider(Collider2D collider, ContactFilter2D filter, List<Collider2D> results) => collider.OverlapCollider(filter, results);
    }
}
