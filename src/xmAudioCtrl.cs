/*
 * Resolves clip names against the serialized audioClips list and hands the clip to
 * AudioManager.instance to play, with volume, looping, delayed and stop variants. Each method goes
 * through GetClip and does nothing when no clip matches. m_Instance keeps the first instance to
 * wake; later ones leave it unchanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class xmAudioCtrl : MonoBehaviour {

	[SerializeField]
	public AudioObject [] audioClips;

	public static xmAudioCtrl m_Instance;

	void Awake()
	{
		if(m_Instance == null)
		{
			m_Instance = this;
		}
	}

	public void PlaySound(string clipName)
	{
		AudioClip clip = GetClip(clipName);
		if(clip != null && AudioManager.instance != null)
		{
			AudioManager.instance.PlayClip(clip);
		}
	}

	public void PlaySoundWithVol(string clipName, float Volume)
	{
		AudioClip clip = GetClip(clipName);
		if(clip != null && AudioManager.instance != null)
		{
			AudioManager.instance.PlayClipWithVol(clip, Volume);
		}
	}

	public void PlaySoundWithVol(string clipName, float Volume, bool loop)
	{
		AudioClip clip = GetClip(clipName);
		if(clip != null && AudioManager.instance != null)
		{
			AudioManager.instance.PlayClipWithVol(clip, Volume, loop);
		}
	}

	public void PlaySound(string clipName, float waitTime)
	{
		StartCoroutine(playSound (clipName, waitTime));
	}

	/// <summary>
	/// The name is looked up only after the wait, and the coroutine stops if this GameObject is
	/// deactivated or destroyed first.
	/// </summary>
	IEnumerator playSound(string clipName, float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		AudioClip clip = GetClip(clipName);
		if(clip != null)
		{
			AudioManager.instance.PlayClip(clip);
		}
	}

	public void PlaySound(string clipName, bool loop)
	{
		AudioClip clip = GetClip(clipName);
		if(clip != null)
		{
			AudioManager.instance.PlayClip(clip, loop);
		}
	}

	public void StopSound(string clipName)
	{
		AudioClip clip = GetClip(clipName);
		if(clip != null)
		{
			AudioManager.instance.StopPlay(clip);
		}
	}

	/// <summary>
	/// Searches in array order, so the first entry wins when names repeat; an unknown name returns
	/// null.
	/// </summary>
	private AudioClip GetClip(string clipName)
	{ 
		foreach(AudioObject audio in audioClips)
		{
			if(string.Compare(clipName, audio.m_Name) == 0)
			{
				return audio.m_Clip;
			}
		}
		return null;
	}
}
