// Part of the stand-in for the Unity engine (written from the callers): the host's loop, scene table and records.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<GUIDraw> Drawn = new List<GUIDraw>();
		public static readonly List<string> Log = new List<string>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		internal static string pendingLoad;
		internal static bool building;
		internal static int frame;
		internal static double time, realtime, fixedTime;
		const float FrameTime = 1f / 60f, FixedStep = 0.02f;

		internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }

		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); pendingAwake.Clear();
			Drawn.Clear(); Log.Clear();
			pendingLoad = null; building = false; frame = 0; time = realtime = fixedTime = 0;
			Time.Reset(); Input.Reset(); PlayerPrefs.prefs.Clear(); Physics.touching.Clear(); Random.seed = 0; GUI.Reset();
			Application.loadedLevelName = ""; Screen.sleepTimeout = -2;
		}

		public static void LoadLevel(string name)
		{
			pendingLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
			Purge();
			building = true;
			// A name missing from Scenes throws KeyNotFoundException here, while Unity's
			// Application.LoadLevel logs an error and loads nothing.
			try { Scenes[name](); }
			finally { building = false; }
			Application.loadedLevelName = name;
			MonoBehaviour[] awake = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (MonoBehaviour mb in awake)
				if (mb.gameObject.InScene && !mb.destroyed && !mb.awoken && mb.gameObject.activeInHierarchy) mb.Activate();
			ProcessDestroys();
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
		}

		public static void Frame()
		{
			frame++;
			// Each frame advances exactly 1/60 s of real time, whatever the wall clock does, while
			// Unity measures how long each frame actually took.
			realtime += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			Time.smoothDeltaTime += (Time.deltaTime - Time.smoothDeltaTime) * 0.2f;
			if (Input.GetMouseButtonDown(0)) GUI.pressAt = GUI.Pointer;

			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started && Live(mb)) { mb.started = true; Call(mb, "Start", null); }

			fixedTime += Time.deltaTime;
			float delta = Time.deltaTime;
			for (int n = 0; fixedTime >= FixedStep; n++)
			{
				// At most three fixed steps run per frame and any backlog left over is dropped,
				// while Unity bounds catch-up with its maximum allowed timestep instead.
				if (n == 3) { fixedTime = 0; break; }
				fixedTime -= FixedStep;
				Time.deltaTime = FixedStep;
				Message("FixedUpdate");
				Physics.Step();
			}
			Time.deltaTime = delta;

			Message("Update");

			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.due > time || !invokes.Contains(inv) || !inv.owner.gameObject.activeInHierarchy) continue;
				if (inv.rate < 0) invokes.Remove(inv); else inv.due += inv.rate;
				Call(inv.owner, inv.method, null);
			}

			foreach (Coroutine c in coroutines.ToArray())
				if (c.Due && !c.owner.destroyed) c.Step();

			foreach (Component c in components.ToArray())
				if (!c.destroyed && c.gameObject.InScene && c.gameObject.activeInHierarchy) c.EngineStep();

			Message("LateUpdate");

			Drawn.Clear();
			GUI.Reset();
			Message("OnGUI");

			foreach (Coroutine c in coroutines.ToArray())
				if (c.endOfFrame && !c.done && !c.owner.destroyed) c.Step();

			Input.EndFrame();
			ProcessDestroys();
			if (pendingLoad != null) LoadLevel(pendingLoad);
		}

		public static T Prefab<T>(T obj) where T : Object
		{
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			MarkPrefab(go.transform);
			return obj;
		}
		// A prefab is an asset: out of the scene lists, so loads don't destroy it.
		static void MarkPrefab(Transform t)
		{
			t.gameObject.isPrefab = true;
			objects.Remove(t.gameObject);
			foreach (Component c in t.gameObject.components) components.Remove(c);
			foreach (Transform c in t.children) MarkPrefab(c);
		}

		internal static void Register(GameObject root)
		{
			objects.Add(root);
			components.AddRange(root.components);
			foreach (Transform child in root.transform.children) Register(child.gameObject);
		}

		// Awake/OnEnable of a fresh copy: now, or when the scene builder ends.
		internal static void AwakeCopy(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour) Awaken((MonoBehaviour)c);
			foreach (Transform child in go.transform.children.ToArray()) AwakeCopy(child.gameObject);
		}

		// Awake/OnEnable of a new behaviour: now if its object is active, or when the scene builder ends.
		internal static void Awaken(MonoBehaviour mb)
		{
			if (building) pendingAwake.Add(mb);
			else if (mb.gameObject.activeInHierarchy && !mb.destroyed) mb.Activate();
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.InScene && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (Component c in components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static void Message(string method)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Live(mb) && Find(mb.GetType(), method, 0) != null) Call(mb, method, null);
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		static MethodInfo Find(Type type, string name, int args)
		{
			var key = (type, name, args);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
			return methods[key] = m;
		}

		// Calls a message by name (with its argument if it takes one); an exception is logged and the loop goes on.
		internal static void Call(MonoBehaviour mb, string method, object arg)
		{
			MethodInfo m = Find(mb.GetType(), method, 1);
			object[] args = m != null ? new[] { arg } : null;
			if (m == null) m = Find(mb.GetType(), method, 0);
			if (m == null) return;
			try { object r = m.Invoke(mb, args); if (r is System.Collections.IEnumerator) mb.StartCoroutine((System.Collections.IEnumerator)r); }
			catch (TargetInvocationException e) { LogException(mb.GetType().Name + "." + method, e.InnerException); }
		}

		internal static void LogException(string where, Exception e)
		{
			string line = "Exception in " + where + ": " + e.Message;
			Log.Add(line);
			Console.Error.WriteLine(line);
		}

		static void ProcessDestroys()
		{
			var due = destroys.FindAll(d => d.Value <= time);
			destroys.RemoveAll(d => d.Value <= time);
			foreach (var d in due)
				if (d.Key is GameObject) DestroyNow((GameObject)d.Key); else if ((object)d.Key != null) DestroyNow(d.Key);
			Purge();
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
			bool active = go.activeInHierarchy && go.InScene;
			foreach (Component c in go.components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb != null && active) mb.Deactivate();
				if (mb != null && mb.awoken && go.InScene) Call(mb, "OnDestroy", null);
				c.destroyed = true;
			}
			go.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		static void DestroyNow(Object obj)
		{
			var c = obj as Component;
			// A Transform is skipped silently here and never flagged as destroyed, while Unity
			// refuses to destroy a Transform and logs an error.
			if (c != null && !c.destroyed && !(c is Transform))
			{
				var mb = c as MonoBehaviour;
				if (mb != null && c.gameObject.activeInHierarchy) mb.Deactivate();
				if (mb != null && mb.awoken) Call(mb, "OnDestroy", null);
				c.gameObject.components.Remove(c);
			}
			if (!(c is Transform)) obj.destroyed = true;
		}

		static void Purge()
		{
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}
	}
}
