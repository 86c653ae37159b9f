// Stand-in for the Unity engine: plain replacement of UnityEngine's physics with axis-aligned boxes, not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct Bounds
{
    public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    public Vector3 center { get; set; }
    public Vector3 size { get; set; }
    public Vector3 extents => size * 0.5f;
    public Vector3 min => center - extents;
    public Vector3 max => center + extents;
}

public class Rigidbody : Component
{
    internal Vector3 m_Force;
    public Vector3 velocity { get; set; }
    public float mass { get; set; } = 1;
    public float drag { get; set; }
    public bool useGravity { get; set; } = true;
    public bool isKinematic { get; set; }

    public void AddRelativeForce(Vector3 force) => m_Force += transform.rotation * force;
}

public abstract class Collider : Component
{
    public bool enabled { get; set; } = true;
    public Vector3 center { get; set; }
    internal abstract Vector3 LocalSize { get; }

    public Bounds bounds
    {
        get
        {
            // The box follows the collider's world position but keeps its local size and the world
            // axes, while Unity's bounds enclose the rotated and scaled collider.
            return new(transform.TransformPoint(center), LocalSize);
        }
    }
}

public class BoxCollider : Collider
{
    public Vector3 size { get; set; } = new(1, 1, 1);
    internal override Vector3 LocalSize => size;
}

// Taken as the box around the upright capsule.
public class CapsuleCollider : Collider
{
    public float radius { get; set; } = 0.5f;
    public float height { get; set; } = 2;
    internal override Vector3 LocalSize => new(2 * radius, Math.Max(height, 2 * radius), 2 * radius);
}

public class Collision
{
    internal Collision(Collider other) { collider = other; }
    public Collider collider { get; }
    public GameObject gameObject => collider.gameObject;
    public Transform transform => collider.transform;
}

public struct RaycastHit
{
    public Vector3 point { get; internal set; }
    public Vector3 normal { get; internal set; }
    public float distance { get; internal set; }
    public Collider collider { get; internal set; }
    public Transform transform => collider?.transform;
}

public static class Physics
{
    public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
    const float Eps = 1e-4f;

    static Dictionary<(GameObject, GameObject), (Collider a, Collider b)> contacts = new();

    internal static void Reset() => contacts.Clear();

    static List<Collider> Colliders() => Engine.live.Where(g => !g.destroyed && g.activeInHierarchy)
        .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();

    static bool Overlaps(Bounds a, Bounds b)
    {
        for (int i = 0; i < 3; i++)
            if (a.min[i] >= b.max[i] - Eps || a.max[i] <= b.min[i] + Eps) return false;
        return true;
    }

    static bool IsUnder(Transform t, Transform root)
    {
        for (; t != null; t = t.parent) if (t == root) return true;
        return false;
    }

    // Moves every dynamic body one axis at a time, stopping it flush against other colliders.
    internal static void Step()
    {
        float dt = Time.fixedDeltaTime;
        var all = Colliders();
        var now = new Dictionary<(GameObject, GameObject), (Collider a, Collider b)>();
        foreach (var go in Engine.live.ToArray())
        {
            var rb = go.GetComponent<Rigidbody>();
            if (rb == null || go.destroyed || !go.activeInHierarchy) continue;
            Vector3 force = rb.m_Force;
            rb.m_Force = Vector3.zero;
            if (rb.isKinematic) continue;
            Vector3 v = rb.velocity;
            if (rb.useGravity) v += gravity * dt;
            v += force / rb.mass * dt;
            v *= Math.Max(0, 1 - rb.drag * dt);
            var own = all.Where(c => c.gameObject == go).ToList();
            var others = all.Where(c => !IsUnder(c.transform, go.transform) && !IsUnder(go.transform, c.transform)).ToList();
            for (int axis = 0; axis < 3; axis++)
            {
                float delta = v[axis] * dt;
                if (delta == 0) continue;
                var blocks = new List<(Collider mine, Collider other, float allowed)>();
                foreach (var mine in own)
                {
                    Bounds b = mine.bounds;
                    Vector3 c = b.center;
                    c[axis] += delta;
                    var moved = new Bounds(c, b.size);
                    foreach (var other in others)
                    {
                        Bounds o = other.bounds;
                        if (Overlaps(b, o) || !Overlaps(moved, o)) continue;
                        float allowed = delta > 0 ? Math.Max(0, o.min[axis] - b.max[axis]) : Math.Min(0, o.max[axis] - b.min[axis]);
                        blocks.Add((mine, other, allowed));
                    }
                }
                foreach (var blk in blocks) if (Math.Abs(blk.allowed) < Math.Abs(delta)) delta = blk.allowed;
                foreach (var blk in blocks.Where(x => Math.Abs(x.allowed - delta) < Eps))
                {
                    var pair = go.GetInstanceID() < blk.other.gameObject.GetInstanceID() ? (blk.mine, blk.other) : (blk.other, blk.mine);
                    now[(pair.Item1.gameObject, pair.Item2.gameObject)] = pair;
                }
                Vector3 pos = go.transform.position;
                pos[axis] += delta;
                go.transform.position = pos;
                // A hit only zeroes the velocity on that axis; there is no bounce, friction or
                // spin as with Unity's solver.
                if (blocks.Count > 0) v[axis] = 0;
            }
            rb.velocity = v;
        }
        foreach (var pair in now) Notify(pair.Value, contacts.ContainsKey(pair.Key) ? "OnCollisionStay" : "OnCollisionEnter");
        foreach (var pair in contacts) if (!now.ContainsKey(pair.Key)) Notify(pair.Value, "OnCollisionExit");
        contacts = now;
    }

    static void Notify((Collider a, Collider b) c, string message)
    {
        Tell(c.a.gameObject, c.b, message);
        Tell(c.b.gameObject, c.a, message);
    }

    static void Tell(GameObject go, Collider other, string message)
    {
        if (go.destroyed || !go.activeInHierarchy) return;
        foreach (var c in go.components.ToArray())
            if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Engine.Send(mb, message, new Collision(other));
    }

    // Nearest box hit along the ray; a box around the origin is not hit.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
    {
        hitInfo = default;
        Vector3 d = direction.normalized;
        if (d.sqrMagnitude == 0) return false;
        bool found = false;
        foreach (var c in Colliders())
        {
            Bounds b = c.bounds;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int hitAxis = -1;
            bool miss = false;
            for (int i = 0; i < 3 && !miss; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f) { miss = origin[i] < b.min[i] || origin[i] > b.max[i]; continue; }
                float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin) { tmin = t1; hitAxis = i; }
                tmax = Math.Min(tmax, t2);
                miss = tmin > tmax;
            }
            if (miss || tmin < 0 || tmin > maxDistance) continue;
            maxDistance = tmin;
            found = true;
            Vector3 n = Vector3.zero;
            n[hitAxis] = -Math.Sign(d[hitAxis]);
            hitInfo = new RaycastHit { point = origin + d * tmin, normal = n, distance = tmin, collider = c };
        }
        return found;
    }

    public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) =>
        Raycast(start, end - start, out hitInfo, (end - start).magnitude);
}
