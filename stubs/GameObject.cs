// Stand-in for Unity's UnityEngine.GameObject: active flag, tag, layer and the component list.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> m_Components = new List<Component>();
    internal Transform m_Transform;
    internal bool m_ActiveSelf = true;
    internal bool m_Template;     // root of a Resources view or a clone under construction: not in the scene

    public GameObject() : this("New Game Object") { }
    public GameObject(string name) : this(name, false) { }
    public GameObject(string name, params Type[] components) : this(name, false)
    {
        foreach (var t in components) AddComponent(t);
    }
    internal GameObject(string name, bool template)
    {
        this.name = name;
        m_Template = template;
        m_Transform = new Transform();
        Attach(m_Transform);
        Engine.s_Objects.Add(this);
    }

    public Transform transform => m_Transform;
    public GameObject gameObject => this;
    /// <summary>
    /// Any string is accepted here, whereas Unity throws when the tag is not defined in its tag
    /// list; a new object starts as Untagged in both.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    /// <summary>
    /// Takes any int, while Unity only allows 0 to 31; Physics.Raycast shifts 1 by this value, and
    /// C# uses only the low five bits of an int shift count, so layer 33 tests bit 1.
    /// </summary>
    public int layer { get; set; }
    public bool CompareTag(string t) => tag == t;
    public bool activeSelf => m_ActiveSelf;
    public bool activeInHierarchy
    {
        get => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);
    }
    internal bool InScene => !m_Destroyed && !m_Transform.root.gameObject.m_Template;
    internal bool Live => InScene && activeInHierarchy;

    public void SetActive(bool value)
    {
        if (m_ActiveSelf == value) return;
        bool was = Live;
        m_ActiveSelf = value;
        Engine.LiveChanged(this, was);
    }

    #region Components
    void Attach(Component c)
    {
        c.m_GameObject = this;
        m_Components.Add(c);
    }
    internal Component AddRaw(Type type)
    {
        if (type == typeof(Transform)) return m_Transform;
        if (type == typeof(RectTransform)) return SwapToRect();
        var c = (Component)Activator.CreateInstance(type, true);
        Attach(c);
        return c;
    }
    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
    public Component AddComponent(Type componentType)
    {
        var c = AddRaw(componentType);
        if (c is MonoBehaviour mb && Live) Engine.Wake(mb);
        return c;
    }
    internal RectTransform SwapToRect()
    {
        if (m_Transform is RectTransform r) return r;
        var old = m_Transform;
        var rt = new RectTransform();
        rt.m_GameObject = this;
        rt.TakeOver(old);
        m_Components[m_Components.IndexOf(old)] = rt;
        m_Transform = rt;
        old.m_Destroyed = true;
        return rt;
    }
    internal void RemoveComponent(Component c)
    {
        if (!m_Components.Contains(c)) return;
        if (c is MonoBehaviour mb) Engine.Sleep(mb, true);
        m_Components.Remove(c);
        c.m_Destroyed = true;
    }

    public T GetComponent<T>()
    {
        foreach (var c in m_Components) if (c is T t) return t;
        return default(T);
    }
    public Component GetComponent(Type type)
    {
        foreach (var c in m_Components) if (type.IsInstanceOfType(c)) return c;
        return null;
    }
    public T GetComponentInChildren<T>(bool includeInactive = false)
    {
        var all = GetComponentsInChildren<T>(includeInactive);
        return all.Length > 0 ? all[0] : default(T);
    }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var list = new List<T>();
        Collect(this, includeInactive, list);
        return list.ToArray();
    }
    static void Collect<T>(GameObject go, bool inactive, List<T> list)
    {
        if (!inactive && !go.activeInHierarchy) return;
        foreach (var c in go.m_Components) if (c is T t) list.Add(t);
        foreach (var ch in go.m_Transform.m_Children) Collect(ch.gameObject, inactive, list);
    }
    #endregion
}
