// Stand-in for Unity's Transform and RectTransform: parent/child hierarchy; world position from parents' positions and scales (rotation stored, not composed).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
    internal Transform m_Parent;
    internal readonly List<Transform> m_Children = new List<Transform>();
    internal Vector3 m_LocalPosition, m_LocalScale = Vector3.one;
    internal Quaternion m_LocalRotation = Quaternion.identity;

    internal Transform() { }

    #region Values
    public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
    public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
    public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
    /// <summary>
    /// Same as localRotation and ignores parents, while Unity's is the world rotation composed
    /// through them; under a parent at (0, 90, 0), a child with local (0, 0, 0) still reads zero
    /// here.
    /// </summary>
    public Quaternion rotation { get => m_LocalRotation; set => m_LocalRotation = value; }
    internal Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set { m_LocalRotation = Quaternion.Euler(value); } }
    public Vector3 position
    {
        get => m_Parent == null ? m_LocalPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, m_LocalPosition);
        set { m_LocalPosition = m_Parent == null ? value : Div(value - m_Parent.position, m_Parent.lossyScale); }
    }
    public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
    static float Div(float a, float b) => b == 0 ? 0 : a / b;
    static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));
    public void Rotate(Vector3 eulers) { localEulerAngles = m_LocalRotation.m_Euler + eulers; }
    #endregion

    #region Hierarchy
    public Transform parent { get => m_Parent; set { SetParent(value, true); } }
    public void SetParent(Transform p) { SetParent(p, true); }
    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (ReferenceEquals(p, m_Parent)) return;
        bool was = gameObject.Live;
        Vector3 wp = position, ws = lossyScale;
        SetParentRaw(p);
        if (worldPositionStays)
        {
            position = wp;
            m_LocalScale = p == null ? ws : Div(ws, p.lossyScale);
        }
        Engine.LiveChanged(gameObject, was);
    }
    internal void SetParentRaw(Transform p)
    {
        if (m_Parent != null) m_Parent.m_Children.Remove(this);
        m_Parent = p;
        if (p != null) p.m_Children.Add(this);
    }
    internal void TakeOver(Transform old)
    {
        m_LocalPosition = old.m_LocalPosition; m_LocalRotation = old.m_LocalRotation; m_LocalScale = old.m_LocalScale;
        m_Parent = old.m_Parent;
        if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(old)] = this;
        m_Children.AddRange(old.m_Children);
        foreach (var c in m_Children) c.m_Parent = this;
    }
    internal Transform root { get { var t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
    public int childCount => m_Children.Count;
    public Transform GetChild(int index) => m_Children[index];
    public Transform Find(string n)
    {
        var t = this;
        foreach (var part in n.Split('/'))
        {
            Transform next = null;
            foreach (var c in t.m_Children) if (c.name == part) { next = c; break; }
            if (next == null) return null;
            t = next;
        }
        return t;
    }
    public Transform FindChild(string n) => Find(n);
    internal void SetSiblingIndex(int index)
    {
        if (m_Parent == null) return;
        var list = m_Parent.m_Children;
        list.Remove(this);
        list.Insert(System.Math.Max(0, System.Math.Min(index, list.Count)), this);
    }
    public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
    public IEnumerator GetEnumerator() => new List<Transform>(m_Children).GetEnumerator();
    #endregion
}

public sealed class RectTransform : Transform
{
    internal RectTransform() { }
    public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    /// <summary>
    /// Assumes a centred pivot with sizeDelta as the full size, which in Unity holds only for that
    /// pivot and coinciding anchors; sizeDelta (100, 40) gives x -50 and y -20.
    /// </summary>
    public Rect rect { get { var s = sizeDelta; return new Rect(-s.x / 2, -s.y / 2, s.x, s.y); } }
}
