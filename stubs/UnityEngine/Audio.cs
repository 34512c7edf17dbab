// Part of the stand-in for the Unity engine (written from the callers): sound sources that play silently for their clip's length.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		List<float> shots = new List<float>();
		bool playing, paused;
		AudioClip current;
		// A new clip stops what played.
		public AudioClip clip { get { return current; } set { if (value != current) { playing = paused = false; time = 0; } current = value; } }
		public bool loop;
		public float pitch = 1f, time;

		public bool isPlaying { get { return !paused && (playing || shots.Count > 0); } }

		// After Pause, Play goes on from where it was.
		public void Play() { if (!paused) time = 0; playing = clip != null; paused = false; }
		public void Stop() { playing = paused = false; time = 0; shots.Clear(); }
		public void Pause() { if (playing || shots.Count > 0) paused = true; }
		public void PlayOneShot(AudioClip clip) { if (clip != null) shots.Add(clip.length); }

		// Sound runs in real time: time scale does not slow it, pitch does.
		internal override void EngineStep()
		{
			if (!enabled || paused) return;
			float dt = 1f / 60f * pitch;
			for (int i = shots.Count - 1; i >= 0; i--) if ((shots[i] -= dt) <= 0) shots.RemoveAt(i);
			if (!playing) return;
			time += dt;
			if (time < current.length) return;
			if (loop) time = Mathf.Repeat(time, current.length); else { playing = false; time = 0; }
		}

		internal override void EngineCloned() { shots = new List<float>(shots); }
	}
}
