/*
 * Plays clips on a pool of AudioSources on this object that only grows: PlaySFX reuses the first
 * idle source or adds a new one, while StopSFX and IsAudioPlaying find sources by the clip they
 * hold.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays sound effects on AudioSources of its own, adding one whenever all of them are busy.
/// </summary>
public class ZAudioMgr : MonoBehaviour
{
    private List<AudioSource> m_sources = new List<AudioSource>();

    public void PlaySFX(AudioClip clip, bool loop = false)
    {
        // A null or destroyed clip is ignored, so no source is added for it.
        if (!clip)
            return;

        AudioSource source = m_sources.Find(s => !s.isPlaying);

        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
            m_sources.Add(source);
        }

        source.clip = clip;
        source.loop = loop;
        source.Play();
    }

    public void StopSFX(AudioClip clip)
    {
        foreach (AudioSource source in m_sources)
        {
            // Every source holding this clip is stopped, since one clip can be playing on several
            // sources at once.
            if (source.clip == clip)
                source.Stop();
        }
    }

    public bool IsAudioPlaying(AudioClip clip)
    {
        return m_sources.Exists(s => s.clip == clip && s.isPlaying);
    }
}
