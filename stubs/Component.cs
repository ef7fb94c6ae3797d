// Stand-in for Unity's Component, Behaviour and MonoBehaviour (coroutines and Invoke are run by Engine), plus yield instructions.
using System;
using System.Collections;

namespace UnityEngine;

public class Component : Object
{
    internal GameObject m_GameObject;

    public GameObject gameObject => m_GameObject;
    public Transform transform => m_GameObject.m_Transform;
    public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
    public bool CompareTag(string t) => m_GameObject.tag == t;
    public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
    public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
}

public class Behaviour : Component
{
    internal bool m_Enabled = true;
    public bool enabled
    {
        get => m_Enabled;
        set
        {
            if (m_Enabled == value) return;
            m_Enabled = value;
            if (this is MonoBehaviour mb && m_GameObject != null && m_GameObject.Live)
            {
                if (value) Engine.Wake(mb); else Engine.Sleep(mb, false);
            }
        }
    }
}

public class MonoBehaviour : Behaviour
{
    internal bool m_Awoken, m_Started, m_EnableSent;

    #region Coroutines
    public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCo(this, routine, null);
    public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
    public Coroutine StartCoroutine(string methodName, object value)
    {
        var m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
        // A missing method throws MissingMethodException here; Unity instead logs an error and
        // starts nothing.
        if (m == null) throw new MissingMethodException(GetType().Name, methodName);
        var e = (IEnumerator)Engine.Call(m, this, value == null ? null : new[] { value });
        return Engine.StartCo(this, e, methodName);
    }
    public void StopCoroutine(string methodName) { Engine.StopCos(c => c.m_Owner == this && c.m_Method == methodName); }
    public void StopCoroutine(IEnumerator routine) { Engine.StopCos(c => c.m_Owner == this && c.m_Routine == routine); }
    public void StopAllCoroutines() { Engine.StopCos(c => c.m_Owner == this); }
    #endregion

    #region Invoke
    public void Invoke(string methodName, float time) { Engine.s_Invokes.Add(new Engine.PendingInvoke { Owner = this, Method = methodName, Due = Time.time + time, Frame = Time.frameCount }); }
    public void CancelInvoke(string methodName) { Engine.s_Invokes.RemoveAll(i => i.Owner == this && i.Method == methodName); }
    #endregion
}

public class YieldInstruction { }

public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour m_Owner;
    internal IEnumerator m_Routine;
    internal string m_Method;
    internal bool m_Done;
    internal object m_Wait;
    internal float m_Until;
    internal int m_Frame;
}

public sealed class WaitForSeconds : YieldInstruction
{
    internal float m_Seconds;
    public WaitForSeconds(float seconds) { m_Seconds = seconds; }
}

public class AsyncOperation : YieldInstruction
{
    public bool isDone { get; internal set; }
    public float progress { get; internal set; }
}
