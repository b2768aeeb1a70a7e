/*
 * Plays clips from the audioClips array by name through one AudioSource added on first use, so
 * each play replaces the last; StopSound mutes until ResumeSound, which starts nothing itself.
 */
using UnityEngine;

/// <summary>
/// 声音管理
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    public AudioClip[] audioClips;
    public bool SoundOpen = true;

    private AudioSource audioSource;

    public void PlayAudio(string name, bool loop = false, float volume = 1f)
    {
        // While muted, requests are dropped, not queued.
        if (!SoundOpen)
        {
            return;
        }
        AudioClip clip = GetClip(name);
        if (clip == null)
        {
            Debug.LogError("Sound not found: " + name);
            return;
        }
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
        audioSource.clip = clip;
        audioSource.loop = loop;
        audioSource.volume = volume;
        audioSource.Play();
    }

    public void StopSound()
    {
        // Set before stopping so later PlayAudio calls return early.
        SoundOpen = false;
        if (audioSource != null)
        {
            audioSource.Stop();
        }
    }

    public void ResumeSound()
    {
        SoundOpen = true;
    }

    AudioClip GetClip(string name)
    {
        if (audioClips == null)
        {
            return null;
        }
        for (int i = 0; i < audioClips.Length; i++)
        {
            // Null entries are skipped; with duplicate names the first match wins.
            if (audioClips[i] != null && audioClips[i].name == name)
            {
                return audioClips[i];
            }
        }
        return null;
    }
}
