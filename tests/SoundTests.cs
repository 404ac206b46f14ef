/*
 * Checks the audio controller's playback in a small scene holding an AudioManager, whose child
 * objects are the pool of AudioSources, and an xmAudioCtrl that looks clips up by name. Sources()
 * reads that pool in child order, so the tests can see which source each sound landed on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests
{
	static xmAudioCtrl Join(params AudioClip[] clips)
	{
		xmAudioCtrl ctrl = null;
		TestScene.Load(() =>
		{
			new GameObject("audio").AddComponent<AudioManager>();
			ctrl = new GameObject("ctrl").AddComponent<xmAudioCtrl>();
			// Each clip is registered under its own name, the key that PlaySound and StopSound
			// take.
			ctrl.audioClips = clips.Select(c => new AudioObject { m_Name = c.name, m_Clip = c }).ToArray();
		});
		return ctrl;
	}

	static AudioSource[] Sources()
	{
		Transform pool = AudioManager.instance.transform;
		return Enumerable.Range(0, pool.childCount).Select(i => pool.GetChild(i).GetComponent<AudioSource>()).ToArray();
	}

	[Fact]
	public void NamedClipPlaysOnFirstIdleSourceAtGlobalVolume()
	{
		TestScene.Begin();
		xmAudioCtrl ctrl = Join(new AudioClip("button", 1));
		GameManager.AudioVolume = 0.5f;
		ctrl.PlaySoundWithVol("button", 0.4f);
		ctrl.PlaySoundWithVol("nothing", 1f);
		AudioSource[] sources = Sources();
		Assert.True(sources[0].isPlaying);
		// The clip volume times the global volume gives 0.4 × 0.5 = 0.2.
		Assert.Equal(0.2f, sources[0].volume, 3);
		Assert.False(sources[1].isPlaying);
		// The global volume is static, so it is set back for the tests that follow.
		GameManager.AudioVolume = 1f;
	}

	[Fact]
	public void SoundIsDroppedWhileAllTenSourcesPlay()
	{
		TestScene.Begin();
		AudioClip shot = new AudioClip("shot", 5), late = new AudioClip("late", 5);
		xmAudioCtrl ctrl = Join(shot, late);
		for (int i = 0; i < 10; i++)
		{
			ctrl.PlaySound("shot");
		}
		// All ten sources are busy with five-second shots, so this sound is dropped.
		ctrl.PlaySound("late");
		AudioSource[] sources = Sources();
		Assert.Equal(10, sources.Length);
		Assert.All(sources, s => Assert.True(s.isPlaying && s.clip == shot));
	}

	[Fact]
	public void DelayedSoundWaitsLoopedSoundLastsUntilStopped()
	{
		TestScene.Begin();
		AudioClip bell = new AudioClip("bell", 1), engine = new AudioClip("engine", 1);
		xmAudioCtrl ctrl = Join(bell, engine);
		ctrl.PlaySound("bell", 0.5f);
		ctrl.PlaySound("engine", true);
		AudioSource[] sources = Sources();
		// At 0.4 s the half-second delay has not run out, and only the looped engine, on the first
		// source, plays.
		EngineHost.Run(0.4f);
		Assert.Equal(new[] { engine }, sources.Where(s => s.isPlaying).Select(s => s.clip));
		EngineHost.Run(0.2f);
		Assert.True(sources[1].isPlaying && sources[1].clip == bell);
		// The one-second bell has ended by now, while the looped engine keeps playing.
		EngineHost.Run(2f);
		Assert.False(sources[1].isPlaying);
		Assert.True(sources[0].isPlaying);
		ctrl.StopSound("engine");
		Assert.False(sources[0].isPlaying);
	}
}
