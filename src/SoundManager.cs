using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays the music on its own source and sound effects on a small pool of sources used in turn.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	public AudioSource musicSource;
	public AudioSource[] effectSources;

	Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
	int nextSource;

	void Awake()
	{
		instance = this;
	}

	// Each clip is loaded once.
	AudioClip Clip(string name)
	{
		if(!clips.ContainsKey(name))
			clips[name] = Resources.Load(name, typeof(AudioClip)) as AudioClip;
		return clips[name];
	}

	// From the start, looping.
	public void PlayMusic()
	{
		musicSource.clip = Clip(GameConstants.SOUND_Music);
		musicSource.loop = true;
		musicSource.Play();
	}

	public void TurnMusicOn(bool on)
	{
		if(on)
			PlayMusic();
		else
			musicSource.Stop();
	}

	public AudioSource PlaySoundEffect(string name)
	{
		return PlaySoundEffect(name, 0);
	}

	// With seconds the clip loops and stops after that long.
	public AudioSource PlaySoundEffect(string name, float seconds)
	{
		AudioClip clip = Clip(name);
		if(clip == null)
		{
			Debug.LogWarning("No sound named " + name);
			return null;
		}

		AudioSource source = effectSources[nextSource];
		nextSource = (nextSource + 1) % effectSources.Length;
		source.clip = clip;
		source.loop = seconds > 0;
		source.Play();
		if(seconds > 0)
			StartCoroutine(StopAfter(source, seconds));
		return source;
	}

	IEnumerator StopAfter(AudioSource source, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		source.Stop();
	}
}
