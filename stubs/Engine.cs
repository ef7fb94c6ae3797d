// Stand-in for Unity's player loop: the static driver that hosts and tests call to run frames, press keys, click and dump the UI.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine;

public static class Engine
{
    public static string ResourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
    public static TextWriter Out { get; set; } = Console.Out;
    public static List<string> Lines { get; } = new List<string>();
    public static bool QuitRequested { get; set; }

    internal sealed class PendingInvoke { public MonoBehaviour Owner; public string Method; public float Due; public int Frame; }
    sealed class LevelLoad { public AsyncOperation Op; public string Name; public int Frame; }

    internal static readonly List<GameObject> s_Objects = new List<GameObject>();
    internal static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
    static readonly List<Coroutine> s_Cos = new List<Coroutine>();
    static readonly List<LevelLoad> s_Levels = new List<LevelLoad>();
    static readonly Dictionary<string, int> s_LevelIndex = new Dictionary<string, int> { { "Main", 0 } };
    static readonly Dictionary<long, KeyValuePair<Collider, Collider>> s_Contacts = new Dictionary<long, KeyValuePair<Collider, Collider>>();
    internal static HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>(), s_KeysHeld = new HashSet<KeyCode>(), s_KeysUp = new HashSet<KeyCode>();
    static HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>(), s_Releasing = new HashSet<KeyCode>();
    static double s_FixedAcc;

    public static void Write(string line)
    {
        Lines.Add(line);
        if (Out != null) Out.WriteLine(line);
    }

    public static void Reset()
    {
        foreach (var go in s_Objects.ToArray())
            if (!go.m_Transform.root.gameObject.m_Template) MarkDestroyed(go, false);
        s_Objects.RemoveAll(g => g.m_Destroyed);
        s_Cos.Clear(); s_Invokes.Clear(); s_Levels.Clear(); s_Contacts.Clear();
        s_KeysDown.Clear(); s_KeysHeld.Clear(); s_KeysUp.Clear(); s_Pressed.Clear(); s_Releasing.Clear();
        Time.time = Time.unscaledTime = Time.deltaTime = Time.unscaledDeltaTime = 0;
        Time.timeScale = 1; Time.frameCount = 0; s_FixedAcc = 0;
        Application.loadedLevelName = "Main";
        QuitRequested = false;
        Lines.Clear();
    }

    #region Loop
    public static void Run(float seconds)
    {
        // Run always advances in 1/60-second frames, unlike Unity's measured frame time; 0.5 s
        // runs 30 frames, 0.51 s runs 31.
        int n = (int)Math.Ceiling(seconds * 60 - 1e-3);
        for (int i = 0; i < n; i++) Frame();
    }

    /// <summary>
    /// Unlike Unity's player loop, no LateUpdate or OnGUI is sent. A frame runs Start, fixed steps
    /// with trigger checks, Update, coroutines, Invoke calls, then scene loads.
    /// </summary>
    public static void Frame(float dt = 1f / 60f)
    {
        Time.frameCount++;
        s_KeysUp = s_Releasing; s_Releasing = new HashSet<KeyCode>();
        s_KeysDown = new HashSet<KeyCode>(s_Pressed); s_KeysHeld = new HashSet<KeyCode>(s_Pressed); s_Pressed.Clear();
        Time.unscaledDeltaTime = dt; Time.unscaledTime += dt;
        Time.deltaTime = dt * Time.timeScale; Time.time += Time.deltaTime;

        foreach (var mb in LiveBehaviours()) if (!mb.m_Started && Usable(mb)) DoStart(mb);
        s_FixedAcc += dt * Time.timeScale;
        // Runs as many fixed steps as the scaled time has covered, with no cap like Unity's
        // Time.maximumDeltaTime.
        while (s_FixedAcc >= Time.fixedDeltaTime - 1e-6)
        {
            s_FixedAcc -= Time.fixedDeltaTime;
            Time.deltaTime = Time.fixedDeltaTime;
            Broadcast("FixedUpdate");
            CheckTriggers();
        }
        Time.deltaTime = dt * Time.timeScale;
        Broadcast("Update");
        RunCoroutines();
        RunInvokes();
        TickLevels();
        s_Releasing = s_KeysHeld;
        s_KeysDown = new HashSet<KeyCode>(); s_KeysHeld = new HashSet<KeyCode>(); s_KeysUp = new HashSet<KeyCode>();
    }

    public static void PressKey(KeyCode key) { s_Pressed.Add(key); }

    // Application.Quit: every live script hears OnApplicationQuit once, then the host ends.
    public static void Quit()
    {
        if (QuitRequested) return;
        QuitRequested = true;
        foreach (var mb in LiveBehaviours()) if (Usable(mb)) Send(mb, "OnApplicationQuit");
    }

    static bool Usable(MonoBehaviour mb) => !mb.m_Destroyed && mb.m_Enabled && mb.m_Awoken && mb.gameObject.Live;

    static void DoStart(MonoBehaviour mb)
    {
        mb.m_Started = true;
        if (Send(mb, "Start") is IEnumerator e) StartCo(mb, e, "Start");
    }

    static void Broadcast(string message)
    {
        foreach (var mb in LiveBehaviours())
        {
            if (!Usable(mb)) continue;
            if (!mb.m_Started) DoStart(mb);
            if (Usable(mb)) Send(mb, message);
        }
    }
    #endregion

    #region Objects and messages
    internal static List<GameObject> LiveObjects() => s_Objects.FindAll(g => g.Live);

    static List<MonoBehaviour> LiveBehaviours()
    {
        var list = new List<MonoBehaviour>();
        foreach (var go in LiveObjects())
            foreach (var c in go.m_Components) if (c is MonoBehaviour mb) list.Add(mb);
        return list;
    }

    static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

    // Most-derived declaration of a method with argc parameters (any visibility), walking the base classes.
    internal static MethodInfo FindMethod(Type type, string name, int argc, Type arg = null)
    {
        string key = type.FullName + ":" + name + ":" + argc + ":" + arg;
        if (s_Methods.TryGetValue(key, out var hit)) return hit;
        MethodInfo found = null;
        for (var t = type; t != null && found == null; t = t.BaseType)
            foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name != name || m.IsGenericMethodDefinition) continue;
                var ps = m.GetParameters();
                if (ps.Length == argc && (arg == null || ps[0].ParameterType.IsAssignableFrom(arg))) { found = m; break; }
            }
        return s_Methods[key] = found;
    }

    internal static object Call(MethodInfo m, object target, object[] args)
    {
        return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    static object Send(MonoBehaviour mb, string message, object arg = null)
    {
        var m = FindMethod(mb.GetType(), message, arg == null ? 0 : 1, arg == null ? null : arg.GetType());
        return m == null ? null : Call(m, mb, arg == null ? null : new[] { arg });
    }

    // Awake once, then OnEnable if enabled: on AddComponent/Instantiate into a live object or on activation.
    internal static void Wake(MonoBehaviour mb)
    {
        if (!mb.m_Awoken) { mb.m_Awoken = true; Send(mb, "Awake"); }
        if (mb.m_Enabled && !mb.m_EnableSent && !mb.m_Destroyed && mb.gameObject.Live) { mb.m_EnableSent = true; Send(mb, "OnEnable"); }
    }

    internal static void Sleep(MonoBehaviour mb, bool removed)
    {
        if (mb.m_EnableSent) { mb.m_EnableSent = false; Send(mb, "OnDisable"); }
        if (removed) { StopCos(c => c.m_Owner == mb); s_Invokes.RemoveAll(i => i.Owner == mb); }
    }

    internal static void LiveChanged(GameObject go, bool was)
    {
        bool now = go.Live;
        if (was == now) return;
        if (now) Activate(go); else Deactivate(go);
    }

    static void Activate(GameObject go)
    {
        foreach (var c in go.m_Components.ToArray())
            if (c is MonoBehaviour mb && go.Live && !mb.m_Destroyed) Wake(mb);
        foreach (var ch in go.m_Transform.m_Children.ToArray())
            if (ch.gameObject.m_ActiveSelf && ch.gameObject.Live) Activate(ch.gameObject);
    }

    static void Deactivate(GameObject go)
    {
        ForgetContacts(c => c.gameObject == go);
        foreach (var c in go.m_Components.ToArray())
            if (c is MonoBehaviour mb) { Sleep(mb, false); StopCos(k => k.m_Owner == mb); }
        foreach (var ch in go.m_Transform.m_Children.ToArray())
            if (ch.gameObject.m_ActiveSelf) Deactivate(ch.gameObject);
    }

    internal static void DestroyObject(GameObject go)
    {
        if (go.Live) Deactivate(go);
        go.m_Transform.SetParentRaw(null);
        MarkDestroyed(go, true);
    }

    static void MarkDestroyed(GameObject go, bool children)
    {
        go.m_Destroyed = true;
        s_Objects.Remove(go);
        foreach (var c in go.m_Components)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb) { StopCos(k => k.m_Owner == mb); s_Invokes.RemoveAll(i => i.Owner == mb); }
        }
        if (children) foreach (var ch in go.m_Transform.m_Children.ToArray()) MarkDestroyed(ch.gameObject, true);
    }
    #endregion

    #region Coroutines and Invoke
    internal static Coroutine StartCo(MonoBehaviour owner, IEnumerator routine, string method)
    {
        if (routine == null || owner == null || !owner.gameObject.Live) return null;   // Unity refuses on inactive objects
        var co = new Coroutine { m_Owner = owner, m_Routine = routine, m_Method = method };
        s_Cos.Add(co);
        Advance(co);
        return co;
    }

    static void Advance(Coroutine co)
    {
        bool more;
        try { more = co.m_Routine.MoveNext(); }
        catch { Finish(co); throw; }
        if (co.m_Done) return;   // stopped from inside
        if (!more) { Finish(co); return; }
        var cur = co.m_Routine.Current;
        co.m_Frame = Time.frameCount;
        co.m_Wait = cur;
        if (cur is WaitForSeconds w) co.m_Until = Time.time + w.m_Seconds;
        else if (cur is IEnumerator nested) co.m_Wait = StartCo(co.m_Owner, nested, null);
    }

    static void Finish(Coroutine co) { co.m_Done = true; s_Cos.Remove(co); }

    internal static void StopCos(Predicate<Coroutine> match)
    {
        foreach (var co in s_Cos.FindAll(match)) Finish(co);
    }

    static bool Ready(Coroutine co)
    {
        if (co.m_Frame >= Time.frameCount) return false;
        if (co.m_Wait is WaitForSeconds) return Time.time >= co.m_Until - 1e-5f;
        if (co.m_Wait is AsyncOperation op) return op.isDone;
        if (co.m_Wait is Coroutine inner) return inner.m_Done;
        return true;
    }

    static void RunCoroutines()
    {
        foreach (var co in s_Cos.ToArray())
        {
            if (co.m_Done) continue;
            if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.Live) Finish(co);
            else if (Ready(co)) Advance(co);
        }
    }

    static void RunInvokes()
    {
        foreach (var inv in s_Invokes.ToArray())
        {
            if (!s_Invokes.Contains(inv) || inv.Frame >= Time.frameCount || Time.time < inv.Due - 1e-5f) continue;
            s_Invokes.Remove(inv);
            if (inv.Owner.m_Destroyed) continue;
            var m = FindMethod(inv.Owner.GetType(), inv.Method, 0);
            // A missing method throws here; Unity instead logs an error and goes on.
            if (m == null) throw new MissingMethodException(inv.Owner.GetType().Name, inv.Method);
            Call(m, inv.Owner, null);
        }
    }
    #endregion

    #region Scenes
    internal static AsyncOperation LoadLevel(string name)
    {
        var op = new AsyncOperation();
        s_Levels.Add(new LevelLoad { Op = op, Name = name, Frame = Time.frameCount });
        return op;
    }

    // A load finishes 3 frames after it was asked for; nothing is destroyed.
    static void TickLevels()
    {
        foreach (var l in s_Levels.ToArray())
        {
            int n = Time.frameCount - l.Frame;
            if (n < 3) { l.Op.progress = 0.9f * n / 3; continue; }
            s_Levels.Remove(l);
            // Scenes get indexes in first-load order after Main's 0, not build-settings indexes as
            // in Unity.
            if (!s_LevelIndex.TryGetValue(l.Name, out int index)) s_LevelIndex[l.Name] = index = s_LevelIndex.Count;
            Application.loadedLevelName = l.Name;
            l.Op.progress = 1; l.Op.isDone = true;
            foreach (var mb in LiveBehaviours()) if (!mb.m_Destroyed && mb.gameObject.Live) Send(mb, "OnLevelWasLoaded", index);
        }
    }
    #endregion

    #region Physics
    static bool Valid(Collider c) => !c.m_Destroyed && c.enabled && c.gameObject.Live;

    static void CheckTriggers()
    {
        var cols = new List<Collider>();
        foreach (var go in LiveObjects())
            foreach (var c in go.m_Components) if (c is Collider col && col.enabled) cols.Add(col);
        var now = new Dictionary<long, KeyValuePair<Collider, Collider>>();
        for (int i = 0; i < cols.Count; i++)
            for (int j = i + 1; j < cols.Count; j++)
            {
                Collider a = cols[i], b = cols[j];
                // Unlike Unity, no Rigidbody is required and no OnTriggerStay is sent; colliders
                // under the same root never pair.
                if (!a.isTrigger && !b.isTrigger || ReferenceEquals(a.transform.root, b.transform.root) || !Collider.Overlap(a, b)) continue;
                if (a.GetInstanceID() > b.GetInstanceID()) { var t = a; a = b; b = t; }
                now[((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID()] = new KeyValuePair<Collider, Collider>(a, b);
            }
        foreach (var kv in new List<KeyValuePair<long, KeyValuePair<Collider, Collider>>>(s_Contacts))
        {
            if (now.ContainsKey(kv.Key)) continue;
            s_Contacts.Remove(kv.Key);
            if (Valid(kv.Value.Key) && Valid(kv.Value.Value)) SendPair("OnTriggerExit", kv.Value.Key, kv.Value.Value);
        }
        foreach (var kv in now)
        {
            if (s_Contacts.ContainsKey(kv.Key) || !Valid(kv.Value.Key) || !Valid(kv.Value.Value)) continue;
            s_Contacts[kv.Key] = kv.Value;
            SendPair("OnTriggerEnter", kv.Value.Key, kv.Value.Value);
        }
    }

    // The second side is told only while the first side's handler left both colliders valid.
    static void SendPair(string message, Collider a, Collider b)
    {
        SendTo(a.gameObject, message, b);
        if (Valid(a) && Valid(b)) SendTo(b.gameObject, message, a);
    }

    // A collider that is switched off leaves its contacts, so it enters again when it comes back.
    internal static void ForgetContacts(Func<Collider, bool> gone)
    {
        foreach (var key in new List<long>(s_Contacts.Keys))
            if (gone(s_Contacts[key].Key) || gone(s_Contacts[key].Value)) s_Contacts.Remove(key);
    }

    static void SendTo(GameObject go, string message, Collider other)
    {
        foreach (var c in go.m_Components.ToArray())
            // Like Unity, trigger messages reach disabled scripts too.
            if (c is MonoBehaviour mb && !mb.m_Destroyed) Send(mb, message, other);
    }
    #endregion

    #region Pointer and screen
    // Pointer down, up and click reach the EventTrigger on go or its nearest ancestor having one.
    public static void Click(GameObject go)
    {
        // Unlike Unity's event system, no raycast picks the target and only EventTrigger
        // components are searched, not every pointer handler.
        if (go == null || !go.activeInHierarchy) return;
        for (var t = go.transform; t != null; t = t.parent)
        {
            var trigger = t.GetComponent<EventTrigger>();
            if (trigger == null) continue;
            var e = new PointerEventData { pointerPress = go };
            trigger.OnPointerDown(e);
            trigger.OnPointerUp(e);
            trigger.OnPointerClick(e);
            return;
        }
    }

    // Active tree under root, 2 spaces a level: `Name "text"` for Text, `[sprite]` for Image.
    public static string DumpUI(Transform root)
    {
        var sb = new StringBuilder();
        if (root != null && root.gameObject.activeInHierarchy) Dump(root, 0, sb);
        return sb.ToString();
    }

    static void Dump(Transform t, int depth, StringBuilder sb)
    {
        sb.Append(' ', depth * 2).Append(t.name);
        var text = t.GetComponent<Text>();
        if (text != null) sb.Append(" \"").Append(text.text).Append('"');
        var image = t.GetComponent<Image>();
        if (image != null && image.overrideSprite != null) sb.Append(" [").Append(image.overrideSprite.name).Append(']');
        sb.Append('\n');
        foreach (var ch in t.m_Children) if (ch.gameObject.activeSelf) Dump(ch, depth + 1, sb);
    }
    #endregion
}
