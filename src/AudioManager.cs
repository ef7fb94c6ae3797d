/*
 * Plays named clips loaded from Resources, each through its own AudioSource under one shared root
 * object, which is built on first use and reused after. PlayAudio checks the player's music or
 * sound switch first, and before a background track plays it stops every other track that was ever
 * played as music. StopAudio and IsAudioPlaying only look at sources that already exist.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays clips by name, one AudioSource per clip. Music obeys IsMusicOpen and sounds IsSoundOpen;
/// a new music track stops the one playing.
/// </summary>
public class AudioManager : SingletonNoMono<AudioManager>
{
    private Transform mRoot;
    private readonly Dictionary<string, AudioSource> mSources = new Dictionary<string, AudioSource>();
    private readonly HashSet<string> mMusic = new HashSet<string>();

    /// <summary>
    /// The sound plays where parent is; is3D only matters to a real mixer.
    /// </summary>
    public void PlayAudio(string name, Transform parent, bool loop = false, bool is3D = false, EnumDataDef.AudioType type = EnumDataDef.AudioType.Sound)
    {
        PlayerData pd = DataCenter.Instance.PlayerData;
        // With the switch off it returns before a source is created.
        if (type == EnumDataDef.AudioType.BgMusic ? !pd.IsMusicOpen : !pd.IsSoundOpen)
        {
            return;
        }
        AudioSource source = GetSource(name);
        if (type == EnumDataDef.AudioType.BgMusic)
        {
            // StopAudio does not change mMusic, so stopping tracks inside this loop is allowed.
            foreach (string music in mMusic)
            {
                if (music != name) StopAudio(music);
            }
            mMusic.Add(name);
        }
        if (parent != null) source.transform.position = parent.position;
        source.loop = loop;
        source.Play();
    }

    public void StopAudio(string name)
    {
        AudioSource source;
        if (mSources.TryGetValue(name, out source) && source != null) source.Stop();
    }

    public bool IsAudioPlaying(string name)
    {
        AudioSource source;
        return mSources.TryGetValue(name, out source) && source != null && source.isPlaying;
    }

    private AudioSource GetSource(string name)
    {
        if (mRoot == null) mRoot = new GameObject("AudioManager").transform;
        AudioSource source;
        // The null check also catches a source whose GameObject was destroyed, which is then
        // rebuilt under the same name.
        if (!mSources.TryGetValue(name, out source) || source == null)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(mRoot);
            source = go.AddComponent<AudioSource>();
            source.clip = Resources.Load<AudioClip>(name);
            mSources[name] = source;
        }
        return source;
    }
}
