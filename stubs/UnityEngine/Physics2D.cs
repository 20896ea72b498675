// Stand-in for UnityEngine's 2D physics bodies, 2D colliders and queries (no simulation; the engine is not here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    [Flags] public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, drag, angularDrag = 0.05f, gravityScale = 1f, inertia = 1f;
        public float mass = 1f;
        public RigidbodyType2D bodyType;
        public RigidbodyConstraints2D constraints;
        public Vector2 centerOfMass;
        public bool simulated = true, freezeRotation;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public float rotation { get => transform.eulerAngles.z; set { var e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); } }
        public Vector2 worldCenterOfMass => transform.TransformPoint(centerOfMass);
        public void MovePosition(Vector2 p) => position = p;
        public void MoveRotation(float angle) => rotation = angle;
        // No simulation: forces change the held velocities by one fixed step (or at once for impulses).
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic || mass <= 0) return;
            velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
        }
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic || inertia <= 0) return;
            angularVelocity += torque / inertia * Mathf.Rad2Deg * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
        }
        bool sleeping;
        public void Sleep() => sleeping = true;
        public void WakeUp() => sleeping = false;
        public bool IsSleeping() => sleeping;
        public bool IsAwake() => !sleeping;
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f, bounciness;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger, usedByEffector;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public virtual Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.zero);
        // Nothing is simulated, so overlaps find nothing.
        public int OverlapCollider(ContactFilter2D filter, Collider2D[] results) => 0;
        public int OverlapCollider(ContactFilter2D filter, List<Collider2D> results) { results.Clear(); return 0; }
        public bool IsTouching(Collider2D other) => false;
        public bool IsTouching(ContactFilter2D filter) => false;
        public bool IsTouchingLayers(int layerMask = -1) => false;
        public bool OverlapPoint(Vector2 point) => bounds.Contains(new Vector3(point.x, point.y, bounds.center.z));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public float edgeRadius;
        public override Bounds bounds { get { var s = transform.lossyScale; return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y))); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public override Bounds bounds { get { var s = transform.lossyScale; var r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); return new Bounds(transform.TransformPoint(offset), new Vector3(2 * r, 2 * r)); } }
    }

    public struct ContactFilter2D
    {
        public bool useTriggers, useLayerMask, useDepth, useNormalAngle, useOutsideDepth, useOutsideNormalAngle;
        public LayerMask layerMask;
        public float minDepth, maxDepth, minNormalAngle, maxNormalAngle;
        public bool isFiltering => !useTriggers || useLayerMask || useDepth || useNormalAngle;
        public ContactFilter2D NoFilter() { this = new ContactFilter2D { useTriggers = true, minDepth = float.NegativeInfinity, maxDepth = float.PositiveInfinity, maxNormalAngle = 359.9999f }; return this; }
        public void SetLayerMask(LayerMask mask) { layerMask = mask; useLayerMask = true; }
        public void ClearLayerMask() => useLayerMask = false;
        public void SetDepth(float min, float max) { minDepth = min; maxDepth = max; useDepth = true; }
        public void ClearDepth() => useDepth = false;
        public bool IsFilteringTrigger(Collider2D c) => !useTriggers && c.isTrigger;
        public bool IsFilteringLayerMask(GameObject go) => useLayerMask && (layerMask.value & (1 << go.layer)) == 0;
    }

    public struct RaycastHit2D
    {
        public Vector2 point, normal, centroid;
        public float distance, fraction;
        public Collider2D collider { get; set; }
        public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct ContactPoint2D
    {
        public Vector2 point, normal, relativeVelocity;
        public float separation, normalImpulse, tangentImpulse;
        public Collider2D collider, otherCollider;
        public Rigidbody2D rigidbody, otherRigidbody;
    }

    public class Collision2D
    {
        public Collider2D collider, otherCollider;
        public Vector2 relativeVelocity;
        public bool enabled = true;
        public ContactPoint2D[] contacts = new ContactPoint2D[0];
        public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
        public Rigidbody2D otherRigidbody => otherCollider != null ? otherCollider.attachedRigidbody : null;
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public Transform transform => collider != null ? collider.transform : null;
        public int contactCount => contacts.Length;
        public ContactPoint2D GetContact(int i) => contacts[i];
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5, AllLayers = -1, IgnoreRaycastLayer = 4;
        public static Vector2 gravity = new Vector2(0, -9.81f);
        public static bool queriesHitTriggers = true, queriesStartInColliders = true;
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true) { if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); } else { ignored.Remove((a, b)); ignored.Remove((b, a)); } }
        public static bool GetIgnoreCollision(Collider2D a, Collider2D b) => ignored.Contains((a, b));
        // Nothing is simulated, so casts hit nothing and overlaps find nothing.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => default;
        public static int Raycast(Vector2 origin, Vector2 direction, ContactFilter2D filter, RaycastHit2D[] results, float distance = float.PositiveInfinity) => 0;
        public static int Raycast(Vector2 origin, Vector2 direction, ContactFilter2D filter, List<RaycastHit2D> results, float distance = float.PositiveInfinity) { results.Clear(); return 0; }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => new RaycastHit2D[0];
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers) => default;
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => default;
        public static int CircleCast(Vector2 origin, float radius, Vector2 direction, ContactFilter2D filter, RaycastHit2D[] results, float distance = float.PositiveInfinity) => 0;
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => default;
        public static int OverlapCollider(Collider2D collider, ContactFilter2D filter, Collider2D[] results) => collider.OverlapCollider(filter, results);
        public static int OverlapCollider(Collider2D collider, ContactFilter2D filter, List<Collider2D> results) => collider.OverlapCollider(filter, results);
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) => null;
        public static int OverlapCircle(Vector2 point, float radius, ContactFilter2D filter, Collider2D[] results) => 0;
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) => new Collider2D[0];
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) => null;
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers) => null;
    }
}
