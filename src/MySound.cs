using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's clips by SOUND_CLIP on the AudioSource of a given transform (added when it has
/// none). Clips are loaded from Resources under the member's name once. The instance pauses and
/// resumes every source that plays, around scene loads and level ends.
/// </summary>
public class MySound : MonoBehaviour {

	#region Singleton
	public static MySound SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(MySound)) as MySound;
			}
			return _instance;
		}
	}

	private static MySound _instance = null;
	#endregion

	static Dictionary<SOUND_CLIP, AudioClip> clips = new Dictionary<SOUND_CLIP, AudioClip>();
	// Every source MySound has played on, and those PauseSound paused.
	static List<AudioSource> sources = new List<AudioSource>();
	List<AudioSource> pausedSources = new List<AudioSource>();

	static AudioClip getClip(SOUND_CLIP clip)
	{
		AudioClip audioClip;
		if(!clips.TryGetValue(clip, out audioClip)){
			audioClip = Resources.Load(clip.ToString(), typeof(AudioClip)) as AudioClip;
			clips[clip] = audioClip;
		}
		return audioClip;
	}

	static AudioSource getSource(Transform target)
	{
		AudioSource source = target.GetComponent<AudioSource>();
		if(source == null){
			source = target.gameObject.AddComponent<AudioSource>();
		}
		if(!sources.Contains(source)){
			sources.Add(source);
		}
		return source;
	}

	public static void playSound(SOUND_CLIP clip, Transform target, bool loop = false)
	{
		AudioSource source = getSource(target);
		source.clip = getClip(clip);
		source.loop = loop;
		source.Play();
	}

	// Stops the source only while it holds that clip.
	public static void StopSound(SOUND_CLIP clip, Transform target)
	{
		AudioSource source = getSource(target);
		if(source.clip == getClip(clip)){
			source.Stop();
		}
	}

	public static void playSoundOneShot(SOUND_CLIP clip, Transform target)
	{
		getSource(target).PlayOneShot(getClip(clip));
	}

	public void PauseSound()
	{
		sources.RemoveAll(source => source == null);
		foreach(AudioSource source in sources){
			if(source.isPlaying){
				source.Pause();
				pausedSources.Add(source);
			}
		}
	}

	public void ResumeSound()
	{
		foreach(AudioSource source in pausedSources){
			if(source != null){
				source.Play();
			}
		}
		pausedSources.Clear();
	}
}
