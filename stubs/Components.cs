// Stand-in for Unity's renderer, animation, particle, audio, camera and canvas components: no picture or sound, one output line per visible/audible event.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Renderer : Component
{
    [NonSerialized] Material m_Material;
    public Material material { get => m_Material ?? (m_Material = new Material()); set => m_Material = value; }
}
public class SkinnedMeshRenderer : Renderer { }

public class Animator : Behaviour
{
    [NonSerialized] readonly HashSet<string> m_Triggers = new HashSet<string>();
    public void SetTrigger(string name) { m_Triggers.Add(name); Engine.Write("[anim] " + this.name + " trigger " + name); }
    public void ResetTrigger(string name) { m_Triggers.Remove(name); }
    public bool IsTriggerSet(string name) => m_Triggers.Contains(name);
}

public class AnimationState
{
    public float time { get; set; }
}

public class Animation : Behaviour, IEnumerable
{
    [NonSerialized] AnimationState m_State;
    [NonSerialized] bool m_Playing;
    AnimationState State { get { return m_State ?? (m_State = new AnimationState()); } }
    public bool isPlaying => m_Playing;
    public bool Play() { m_Playing = true; Engine.Write("[anim] " + name + " play"); return true; }
    public void Stop() { m_Playing = false; }
    /// <summary>
    /// Does nothing here; Unity's Sample applies the current animation state to the object.
    /// </summary>
    public void Sample() { }
    /// <summary>
    /// Always yields one state here; Unity yields one state per clip on the component.
    /// </summary>
    public IEnumerator GetEnumerator() { yield return State; }
}

public class ParticleSystem : Component
{
    [NonSerialized] bool m_Playing;
    public bool loop { get; set; } = true;
    public float startSize { get; set; } = 1f;
    public float startSpeed { get; set; } = 5f;
    public float startRotation { get; set; }
    public float startLifetime { get; set; }
    public float duration { get; set; } = 1f;
    public bool isPlaying => m_Playing;
    public void Play() { m_Playing = true; Engine.Write("[fx] " + name + " play"); }
    /// <summary>
    /// Empty here, so particles never advance; Unity's Simulate fast-forwards the system by t
    /// seconds.
    /// </summary>
    public void Simulate(float t, bool withChildren, bool restart) { }
}

public class AudioSource : Behaviour
{
    [NonSerialized] bool m_Playing;
    [NonSerialized] float m_StartedAt;
    public AudioClip clip { get; set; }
    public bool loop { get; set; }
    // A non-looping source stops by itself after its clip's length (unscaled time).
    public bool isPlaying
    {
        get => m_Playing && (loop || Time.unscaledTime - m_StartedAt < (clip == null ? 0 : clip.length));
    }
    string ClipName => clip == null ? "" : clip.name;
    public void Play() { m_Playing = true; m_StartedAt = Time.unscaledTime; Engine.Write("[audio] play " + ClipName); }
    public void Stop()
    {
        if (isPlaying) Engine.Write("[audio] stop " + ClipName);
        m_Playing = false;
    }
}

public class Camera : Behaviour
{
    public static Camera main
    {
        get
        {
            foreach (var go in Engine.LiveObjects())
                if (go.tag == "MainCamera")
                    foreach (var c in go.m_Components) if (c is Camera cam && cam.enabled) return cam;
            return null;
        }
    }
}

public sealed class Canvas : Behaviour
{
    public bool overrideSorting { get; set; }
    public string sortingLayerName { get; set; } = "Default";
    public int sortingOrder { get; set; }
}
