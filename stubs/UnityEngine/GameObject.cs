// Part of the stand-in for the Unity engine (written from the callers): GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal Transform tr;
		internal bool active = true, isPrefab, dontDestroy;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			Engine.Register(this);
		}

		public Transform transform { get { return tr; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (tr.parentT == null || tr.parentT.gameObject.activeInHierarchy); } }
		internal bool InScene { get { return !destroyed && !isPrefab; } }

		public void SetActive(bool value)
		{
			if (value == active) return;
			var before = new List<GameObject>();
			Each(tr, go => { if (go.activeInHierarchy) before.Add(go); });
			active = value;
			if (isPrefab) return;
			Each(tr, go =>
			{
				if (go.activeInHierarchy == before.Contains(go)) return;
				foreach (Component c in go.components.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb == null) continue;
					if (value) { if (!Engine.building || mb.awoken) mb.Activate(); }
					else mb.Deactivate();
				}
			});
		}

		static void Each(Transform t, Action<GameObject> f)
		{
			f(t.gameObject);
			foreach (Transform c in t.children.ToArray()) Each(c, f);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			Engine.components.Add(c);
			if (c is MonoBehaviour && InScene) Engine.Awaken((MonoBehaviour)c);
			return c;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.InScene && go.activeInHierarchy) return go;
			return null;
		}

		public void SendMessage(string methodName, object value)
		{
			// A method that no behaviour defines is skipped silently here, while Unity's default
			// RequireReceiver option logs an error when nothing receives the message.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Engine.Call((MonoBehaviour)c, methodName, value);
		}
	}
}
