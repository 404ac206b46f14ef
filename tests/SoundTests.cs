using UnityEngine;
using Xunit;

public class SoundTests
{
	[Fact]
	public void NamedClipPlaysOnFirstIdleSourceAtGlobalVolume()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		xmAudioCtrl ctrl = null;
		EngineHost.RegisterScene("Sound", () =>
		{
			new GameObject("audio").AddComponent<AudioManager>();
			ctrl = new GameObject("ctrl").AddComponent<xmAudioCtrl>();
			ctrl.audioClips = new[] { new AudioObject { m_Name = "button", m_Clip = new AudioClip("button", 1) } };
		});
		EngineHost.LoadScene("Sound");
		GameManager.AudioVolume = 0.5f;
		ctrl.PlaySoundWithVol("button", 0.4f);
		ctrl.PlaySoundWithVol("nothing", 1f);
		Transform pool = AudioManager.instance.transform;
		AudioSource[] sources = { pool.GetChild(0).GetComponent<AudioSource>(), pool.GetChild(1).GetComponent<AudioSource>() };
		Assert.True(sources[0].isPlaying);
		Assert.Equal(0.2f, sources[0].volume, 3);
		Assert.False(sources[1].isPlaying);
	}
}
