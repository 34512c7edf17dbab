// Part of the stand-in for the Unity engine (written from the callers): MonoBehaviour, coroutines, Invoke.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override void EngineReset() { awoken = started = false; }

		internal void Activate()
		{
			if (!awoken) { awoken = true; Engine.Call(this, "Awake", null); }
			if (enabled && go.activeInHierarchy && !destroyed) Engine.Call(this, "OnEnable", null);
		}

		internal void Deactivate()
		{
			if (awoken && enabled) Engine.Call(this, "OnDisable", null);
			StopAllCoroutines();
		}

		/// <summary>
		/// This starts the routine even on an inactive or destroyed object, whereas Unity refuses
		/// to start a coroutine on an inactive game object and logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(Coroutine routine) { routine.done = true; }

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == (object)this) c.done = true;
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.time + time, rate = repeatRate });
		}
		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;       // the frame it last ran in
		internal double until;    // WaitForSeconds end (scaled time)
		internal bool endOfFrame;
		internal Coroutine child, waiter;

		// True when it waits for the coroutine phase of this frame.
		internal bool Due { get { return !done && !endOfFrame && child == null && frame < Engine.frame && Engine.time >= until; } }

		internal void Step()
		{
			if (done) return;
			frame = Engine.frame;
			endOfFrame = false;
			until = 0;
			bool more;
			try { more = routine.MoveNext(); }
			catch (System.Exception e)
			{
				string n = routine.GetType().Name;
				int a = n.IndexOf('<'), b = n.IndexOf('>');
				Engine.LogException(owner.GetType().Name + "." + (a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n), e);
				more = false;
			}
			if (!more) { Finish(); return; }
			object y = routine.Current;
			if (y is WaitForSeconds) until = Engine.time + ((WaitForSeconds)y).seconds;
			else if (y is WaitForEndOfFrame) endOfFrame = true;
			else if (y is Coroutine && !((Coroutine)y).done) { child = (Coroutine)y; child.waiter = this; }
		}

		void Finish()
		{
			done = true;
			if (waiter != null && !waiter.done) { waiter.child = null; Coroutine w = waiter; waiter = null; w.Step(); }
		}
	}
}
