// Stand-in for Unity's prefab loading and cloning: builds templates from Resources view files and clones hierarchies for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine;

internal static class Views
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    static readonly Regex s_Token = new Regex("(?:[^\\s\"]|\"[^\"]*\")+");
    static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

    // One line a GameObject, root first: `<path> [Component ...] [key=value ...]`; a value may be "quoted" to hold spaces.
    internal static GameObject Parse(string[] lines)
    {
        GameObject root = null;
        var byPath = new Dictionary<string, GameObject>();
        var keys = new List<KeyValuePair<GameObject, string>>();
        foreach (var line in lines)
        {
            var tokens = new List<string>();
            foreach (Match m in s_Token.Matches(line))
            {
                if (m.Value.StartsWith("#")) break;
                tokens.Add(m.Value);
            }
            if (tokens.Count == 0) continue;
            string path = tokens[0];
            GameObject go;
            if (root == null) go = root = new GameObject(path, true);
            else
            {
                if (path.StartsWith(root.name + "/") && !byPath.ContainsKey(path.Substring(0, path.IndexOf('/'))))
                    path = path.Substring(root.name.Length + 1);
                int i = path.LastIndexOf('/');
                var parent = i < 0 ? root : byPath.TryGetValue(path.Substring(0, i), out var p) ? p : null;
                if (parent == null) throw new InvalidDataException("view " + root.name + ": parent of " + path + " not declared before it");
                go = new GameObject(path.Substring(i + 1), true);
                go.m_Transform.SetParentRaw(parent.m_Transform);
                go.m_Template = false;
                byPath[path] = go;
            }
            for (int t = 1; t < tokens.Count; t++)
            {
                if (tokens[t].Contains("=")) keys.Add(new KeyValuePair<GameObject, string>(go, tokens[t]));
                else go.AddRaw(FindType(tokens[t]));
            }
        }
        foreach (var kv in keys) ApplyKey(root, kv.Key, kv.Value);
        return root;
    }

    static void ApplyKey(GameObject root, GameObject go, string token)
    {
        int eq = token.IndexOf('=');
        string key = token.Substring(0, eq), value = token.Substring(eq + 1).Trim('"');
        if (key == "active") go.m_ActiveSelf = bool.Parse(value);
        else if (key == "tag") go.tag = value;
        else if (key == "layer") go.layer = int.Parse(value);
        else
        {
            int dot = key.IndexOf('.');
            string compName = dot < 0 ? "" : key.Substring(0, dot);
            Component comp = null;
            foreach (var c in go.m_Components)
                for (var t = c.GetType(); t != null && comp == null; t = t.BaseType) if (t.Name == compName) comp = c;
            if (comp == null) throw new InvalidDataException("view " + root.name + ": no component " + compName + " on " + go.name + " for " + token);
            SetMember(comp, key.Substring(dot + 1), value, root);
        }
    }

    internal static Type FindType(string name)
    {
        if (s_Types.TryGetValue(name, out var hit)) return hit;
        Type found = Scan(name);
        if (found == null) { try { Assembly.Load("Game"); } catch (Exception) { } found = Scan(name); }
        if (found == null) throw new InvalidDataException("view component type not found: " + name);
        return s_Types[name] = found;
    }

    static Type Scan(string name)
    {
        Type best = null;
        foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
        {
            Type[] types;
            try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
            foreach (var t in types)
                if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
                    && (best == null || t.Namespace == null)) best = t;
        }
        return best;
    }

    static void SetMember(object target, string member, string value, GameObject root)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(member, All);
            if (f != null) { f.SetValue(target, Convert(value, f.FieldType, root)); return; }
            var p = t.GetProperty(member, All);
            if (p != null && p.GetSetMethod(true) != null) { p.SetValue(target, Convert(value, p.PropertyType, root)); return; }
        }
        throw new InvalidDataException("view " + root.name + ": no member " + member + " on " + target.GetType().Name);
    }

    static float[] Floats(string v)
    {
        return Array.ConvertAll(v.Split(','), s => float.Parse(s, CultureInfo.InvariantCulture));
    }

    static object Convert(string v, Type t, GameObject root)
    {
        if (v.StartsWith("@")) return Reference(v.Substring(1), t, root);
        if (t == typeof(string)) return v;
        if (t.IsEnum) return Enum.Parse(t, v, true);
        if (t == typeof(Vector3)) { var f = Floats(v); return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0); }
        if (t == typeof(Vector2)) { var f = Floats(v); return new Vector2(f[0], f[1]); }
        if (t == typeof(Color)) { var f = Floats(v); return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1); }
        if (t == typeof(Quaternion)) return Quaternion.Euler((Vector3)Convert(v, typeof(Vector3), root));
        if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            var elem = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
            var parts = v.Length == 0 ? new string[0] : v.Split(';');
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elem));
            foreach (var part in parts) list.Add(Convert(part, elem, root));
            if (!t.IsArray) return list;
            var arr = Array.CreateInstance(elem, list.Count);
            list.CopyTo(arr, 0);
            return arr;
        }
        if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(v, t);
        return System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
    }

    // `@a/b`: the object at that path from the view root, as a GameObject, Transform or component of the member's type.
    static object Reference(string path, Type t, GameObject root)
    {
        if (path.StartsWith(root.name + "/")) path = path.Substring(root.name.Length + 1);
        var tr = path.Length == 0 || path == root.name ? root.m_Transform : root.m_Transform.Find(path);
        if (tr == null) throw new InvalidDataException("view " + root.name + ": no object at @" + path);
        if (t == typeof(GameObject)) return tr.gameObject;
        return t.IsInstanceOfType(tr) ? tr : tr.GetComponent(t);
    }
}

internal static class Cloner
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    internal static Object Clone(Object original, Transform parent)
    {
        if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
        var src = original as GameObject ?? (original as Component)?.gameObject;
        if (src == null)
        {
            // Any other object comes back as a blank new instance of its type with only the name
            // set, whereas Unity copies the original's data.
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            copy.name = original.name + "(Clone)";
            return copy;
        }
        var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        var root = CloneTree(src, map);
        root.name = src.name + "(Clone)";
        if (parent != null) root.m_Transform.SetParentRaw(parent);
        else
        {
            root.m_Transform.m_LocalPosition = src.m_Transform.position;
            root.m_Transform.m_LocalRotation = src.m_Transform.rotation;
        }
        foreach (var kv in map)
            if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
        root.m_Template = false;
        if (root.Live) Engine.LiveChanged(root, false);
        return map[original];
    }

    static GameObject CloneTree(GameObject s, Dictionary<Object, Object> map)
    {
        var g = new GameObject(s.name, true) { m_ActiveSelf = s.m_ActiveSelf, tag = s.tag, layer = s.layer };
        if (s.m_Transform is RectTransform srt) g.SwapToRect().sizeDelta = srt.sizeDelta;
        var st = s.m_Transform;
        g.m_Transform.m_LocalPosition = st.m_LocalPosition;
        g.m_Transform.m_LocalRotation = st.m_LocalRotation;
        g.m_Transform.m_LocalScale = st.m_LocalScale;
        map[s] = g;
        map[st] = g.m_Transform;
        foreach (var c in s.m_Components) if (!(c is Transform)) map[c] = g.AddRaw(c.GetType());
        foreach (var ch in st.m_Children)
        {
            var cg = CloneTree(ch.gameObject, map);
            cg.m_Transform.SetParentRaw(g.m_Transform);
            cg.m_Template = false;
        }
        return g;
    }

    // Engine-declared fields are copied whole (runtime state is [NonSerialized]); game fields as Unity serializes them.
    static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
    {
        for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
        {
            bool engine = t.Assembly == typeof(Object).Assembly;
            foreach (var f in t.GetFields(All))
            {
                if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                if (!engine && (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(f.FieldType))) continue;
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
        }
        if (src is Behaviour b) ((Behaviour)dst).m_Enabled = b.m_Enabled;
    }

    /// <summary>
    /// Unity also serializes fields of classes and structs marked System.Serializable; here such a
    /// field is not copied, so the clone keeps the value its own initializer gave.
    /// </summary>
    static bool Serializable(Type t)
    {
        if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
        return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t == typeof(Vector2)
            || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color) || t == typeof(Rect);
    }

    static object CopyValue(object v, Dictionary<Object, Object> map)
    {
        if (v is Object o) return map.TryGetValue(o, out var r) ? r : o;
        if (v is Array a)
        {
            var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
            for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
            return copy;
        }
        if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
        {
            var copy = (IList)Activator.CreateInstance(v.GetType());
            foreach (var item in list) copy.Add(CopyValue(item, map));
            return copy;
        }
        return v;
    }
}
