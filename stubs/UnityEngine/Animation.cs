// Part of the stand-in for the Unity engine (written from the callers): clips as timelines, with no poses to apply.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		/// <summary>
		/// length is a settable field that defaults to 1 second here, while Unity's
		/// AnimationClip.length is read-only and comes from the clip's keyframes.
		/// </summary>
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		internal Animation owner;
		WrapMode mode;
		internal float fade;
		public string name;
		public AnimationClip clip;
		public float time, speed = 1f, weight;
		public bool enabled;
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
		// Default falls back to the Animation's own wrapMode.
		public WrapMode wrapMode { get { return mode == WrapMode.Default ? owner.wrapMode : mode; } set { mode = value; } }
		internal AnimationState Copy(Animation to) { var s = (AnimationState)MemberwiseClone(); s.owner = to; return s; }
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		public WrapMode wrapMode;

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { owner = this, name = newName, clip = clip, wrapMode = clip.wrapMode });
		}

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		// Stops the others; a state already playing goes on from where it is.
		public bool Play(string animation)
		{
			AnimationState st = this[animation];
			if (st == null) return false;
			foreach (AnimationState s in states) if (s != st) Halt(s);
			st.enabled = true; st.weight = 1; st.fade = 0;
			return true;
		}

		public void CrossFade(string animation) { CrossFade(animation, 0.3f); }
		// The others fade out over fadeLength and then stop.
		public void CrossFade(string animation, float fadeLength)
		{
			AnimationState st = this[animation];
			if (st == null) return;
			foreach (AnimationState s in states) if (s != st && s.enabled) s.fade = -1 / Mathf.Max(fadeLength, 1e-4f);
			if (!st.enabled) { st.enabled = true; st.weight = 0; }
			st.fade = 1 / Mathf.Max(fadeLength, 1e-4f);
		}

		public void Stop() { foreach (AnimationState s in states) Halt(s); }
		static void Halt(AnimationState s) { s.enabled = false; s.time = 0; s.fade = 0; }

		// There is no skeleton to pose here.
		public void Sample() { }

		internal override void EngineStep()
		{
			if (!enabled) return;
			float dt = Time.deltaTime;
			foreach (AnimationState s in states)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				if (s.fade != 0)
				{
					s.weight = Mathf.Clamp01(s.weight + s.fade * dt);
					if (s.weight == 0) { Halt(s); continue; }
					if (s.weight == 1) s.fade = 0;
				}
				if (s.time < s.length && s.time >= 0) continue;
				// PingPong does not bounce here: like ClampForever, time keeps running past the
				// end and the state stays enabled, while Unity plays PingPong forwards and
				// backwards.
				WrapMode m = s.wrapMode;
				if (m == WrapMode.Loop) s.time = Mathf.Repeat(s.time, s.length);
				else if (m != WrapMode.ClampForever && m != WrapMode.PingPong) Halt(s);
			}
		}

		internal override void EngineCloned() { states = states.ConvertAll(s => s.Copy(this)); }
	}
}
