// Stand-in for Unity's UnityEngine.Object: null semantics of destroyed objects, names, Destroy/Instantiate/Find.
using System;

namespace UnityEngine;

public class Object
{
    static int s_NextId;
    readonly int m_Id = ++s_NextId;
    string m_Name = "";
    internal bool m_Destroyed;

    public virtual string name { get => m_Name; set => m_Name = value; }
    internal int GetInstanceID() => m_Id;
    public override int GetHashCode() => m_Id;
    public override string ToString() => name + " (" + GetType().FullName + ")";

    static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
    public static bool operator ==(Object a, Object b)
    {
        bool an = IsNull(a), bn = IsNull(b);
        return an || bn ? an && bn : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object other) => other is Object o ? this == o : other == null && m_Destroyed;

    #region Destroy
    /// <summary>
    /// Takes effect at once, while Unity waits until the end of the current frame; a Transform is
    /// silently left alone here, where Unity refuses it with an error.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (IsNull(obj)) return;
        if (obj is GameObject go) Engine.DestroyObject(go);
        else if (obj is Component c) { if (!(c is Transform)) c.gameObject.RemoveComponent(c); }
        else obj.m_Destroyed = true;
    }
    public static void DestroyImmediate(Object obj) { Destroy(obj); }
    #endregion

    #region Instantiate
    public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null); }
    public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent); }
    #endregion

    public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    public static Object FindObjectOfType(Type type)
    {
        foreach (var go in Engine.LiveObjects())
        {
            if (type.IsInstanceOfType(go)) return go;
            foreach (var c in go.m_Components) if (type.IsInstanceOfType(c)) return c;
        }
        return null;
    }
}
