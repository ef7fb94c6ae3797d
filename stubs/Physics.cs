// Stand-in for Unity's physics: colliders as world boxes/spheres for trigger checks, Physics.Raycast against box colliders.
using System;

namespace UnityEngine;

public class Collider : Component
{
    bool m_Enabled = true;
    public bool enabled { get => m_Enabled; set { m_Enabled = value; if (!value) Engine.ForgetContacts(c => c == this); } }
    public bool isTrigger { get; set; }
    // World AABB (min, max); false when the shape takes no part in overlap tests.
    internal virtual bool Box(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
    internal virtual bool Sphere(out Vector3 c, out float r) { c = Vector3.zero; r = 0; return false; }

    internal static bool Overlap(Collider a, Collider b)
    {
        if (a.Sphere(out var ca, out var ra))
        {
            if (b.Sphere(out var cb, out var rb)) return (ca - cb).sqrMagnitude <= (ra + rb) * (ra + rb);
            return b.Box(out var mn, out var mx) && SphereBox(ca, ra, mn, mx);
        }
        if (!a.Box(out var amin, out var amax)) return false;
        if (b.Sphere(out var c2, out var r2)) return SphereBox(c2, r2, amin, amax);
        return b.Box(out var bmin, out var bmax)
            && amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
    }
    static bool SphereBox(Vector3 c, float r, Vector3 mn, Vector3 mx)
    {
        var p = new Vector3(Mathf.Clamp(c.x, mn.x, mx.x), Mathf.Clamp(c.y, mn.y, mx.y), Mathf.Clamp(c.z, mn.z, mx.z));
        return (p - c).sqrMagnitude <= r * r;
    }
}

public class BoxCollider : Collider
{
    public Vector3 center { get; set; }
    public Vector3 size { get; set; } = Vector3.one;
    /// <summary>
    /// The box stays axis-aligned and ignores rotation, while Unity's turns with its object; for
    /// example size (1, 2, 1) under scale (2, 1, 1) spans 2 by 2 by 1 around the scaled center.
    /// </summary>
    internal override bool Box(out Vector3 min, out Vector3 max)
    {
        var s = transform.lossyScale;
        var c = transform.position + Vector3.Scale(s, center);
        var sz = Vector3.Scale(s, size);
        var h = new Vector3(Math.Abs(sz.x), Math.Abs(sz.y), Math.Abs(sz.z)) * 0.5f;
        min = c - h; max = c + h;
        return true;
    }
}

public class SphereCollider : Collider
{
    public Vector3 center { get; set; }
    public float radius { get; set; } = 0.5f;
    internal override bool Sphere(out Vector3 c, out float r)
    {
        var s = transform.lossyScale;
        c = transform.position + Vector3.Scale(s, center);
        r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        return true;
    }
}

/// <summary>
/// Has no shape here, so it overlaps nothing and Raycast never hits it; in Unity it is a capsule.
/// </summary>
public class CharacterController : Collider { }

/// <summary>
/// Carries only distance and point, unlike Unity's, which also gives the collider, the normal and
/// more.
/// </summary>
public struct RaycastHit
{
    public float distance { get; internal set; }
    public Vector3 point { get; internal set; }
}

public static class Physics
{
    // Slab test against enabled BoxColliders of live objects on the masked layers; a box holding the origin is not hit.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = new RaycastHit();
        var d = direction.normalized;
        float best = float.PositiveInfinity;
        foreach (var go in Engine.LiveObjects())
        {
            if ((layerMask & (1 << go.layer)) == 0) continue;
            foreach (var c in go.m_Components)
            {
                if (!(c is BoxCollider box) || !box.enabled) continue;
                box.Box(out var mn, out var mx);
                if (origin.x >= mn.x && origin.x <= mx.x && origin.y >= mn.y && origin.y <= mx.y && origin.z >= mn.z && origin.z <= mx.z) continue;
                float t0 = 0, t1 = float.PositiveInfinity;
                if (!Slab(origin.x, d.x, mn.x, mx.x, ref t0, ref t1) || !Slab(origin.y, d.y, mn.y, mx.y, ref t0, ref t1)
                    || !Slab(origin.z, d.z, mn.z, mx.z, ref t0, ref t1)) continue;
                if (t0 <= maxDistance && t0 < best)
                {
                    best = t0;
                    hitInfo = new RaycastHit { distance = t0, point = origin + d * t0 };
                }
            }
        }
        return best < float.PositiveInfinity;
    }
    static bool Slab(float o, float d, float mn, float mx, ref float t0, ref float t1)
    {
        if (Math.Abs(d) < 1e-9f) return o >= mn && o <= mx;
        float a = (mn - o) / d, b = (mx - o) / d;
        if (a > b) { var t = a; a = b; b = t; }
        t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
        return t0 <= t1;
    }
}
