/*
 * Plays sound effects through a fixed pool of ten child AudioSources, which Awake builds before
 * anything can play. Each play method scans the pool in order and takes the first source that is
 * not playing. It scales that source's volume by the shared GameManager.AudioVolume, so a request
 * made while all ten are busy plays nothing. StopPlay walks the same list to halt a clip. Start
 * re-parents the tip board under this object and this object under the game manager's transform.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class AudioObject
{
    public string m_Name;
    public AudioClip m_Clip;
}

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    AudioSource backgroundM;

    /// <summary>
    /// Fixed pool size, read only by Init; the pool never grows, so at most ten clips sound at
    /// once.
    /// </summary>
    int maxAudioSources = 10;
    List<AudioSource> audioSourceList = new List<AudioSource>();

    void Awake()
    {
        instance = this;
        Init();
        // This runs after Init, so the pooled sources are already children; GetComponentInChildren
        // checks this object first and then its children in hierarchy order, so a source already
        // placed there is found ahead of the pooled ones.
        backgroundM = GetComponentInChildren<AudioSource>();
    }

    void Start()
    {
        if (TipBoardManager.m_Instance!=null)
        {
            TipBoardManager.m_Instance.transform.SetParent(transform);
        }
        if (GameManager.m_Instance !=null)
        {
            this.transform.SetParent(GameManager.m_Instance.transform);
        }
    }

    void Init()
    {
        for (int i = 0; i < maxAudioSources; i++)
        {
            GameObject go = new GameObject("audioSource" + i);
            go.transform.parent = transform;
            go.transform.position = Vector3.zero;
            AudioSource auS = go.AddComponent<AudioSource>();
            auS.maxDistance = 1000;
            auS.minDistance = 20;
            audioSourceList.Add(auS);
        }
    }

    public void PlayClip(AudioClip clip)
    {
        for (int i = 0; i < audioSourceList.Count; i++)
        {
            // Only an idle source is reused, and the break hands each call at most one source.
            if (!audioSourceList[i].isPlaying)
            {
                audioSourceList[i].clip = clip;
                audioSourceList[i].volume = GameManager.AudioVolume;
                audioSourceList[i].loop = false;
                audioSourceList[i].Play();
                break;
            }
        }
    }
    public void PlayClipWithVol(AudioClip clip, float Volume)
    {
        for (int i = 0; i < audioSourceList.Count; i++)
        {
            if (!audioSourceList[i].isPlaying)
            {
                audioSourceList[i].clip = clip;
                // The per-call Volume multiplies the global level, so AudioVolume 0.8 with Volume
                // 0.5 gives 0.4.
                audioSourceList[i].volume = GameManager.AudioVolume * Volume;
                audioSourceList[i].loop = false;
                audioSourceList[i].Play();
                break;
            }
        }
    }
    public void PlayClipWithVol(AudioClip clip, float Volume, bool loop)
    {
        for (int i = 0; i < audioSourceList.Count; i++)
        {
            if (!audioSourceList[i].isPlaying)
            {
                audioSourceList[i].clip = clip;
                audioSourceList[i].volume = GameManager.AudioVolume * Volume;
                audioSourceList[i].loop = loop;
                audioSourceList[i].Play();
                break;
            }
        }
    }

    public void PlayClip(AudioClip clip, bool loop)
    {
        for (int i = 0; i < audioSourceList.Count; i++)
        {
            if (!audioSourceList[i].isPlaying)
            {
                audioSourceList[i].volume = GameManager.AudioVolume;
                audioSourceList[i].clip = clip;
                audioSourceList[i].loop = loop;
                audioSourceList[i].Play();
                break;
            }
        }
    }
    /// <summary>
    /// Stops only the first playing source that holds this clip, so if the same clip runs on two
    /// sources the second keeps playing; clearing clip and loop leaves the stopped source idle for
    /// reuse.
    /// </summary>
    public void StopPlay(AudioClip clip)
    {
        if (audioSourceList.Count > 0)
        {
            for (int i = 0; i < audioSourceList.Count; i++)
            {
                if (audioSourceList[i].isPlaying && audioSourceList[i].clip == clip)
                {
                    audioSourceList[i].Stop();
                    audioSourceList[i].clip = null;
                    audioSourceList[i].loop = false;
                    break;
                }
            }
        }
    }

}
