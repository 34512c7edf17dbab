// Part of the stand-in for the Unity engine (written from the callers): the base of engine objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.destroys.Add(new KeyValuePair<Object, double>(obj, Engine.time + t)); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			// This always marks the root of the hierarchy, whereas Unity applies DontDestroyOnLoad
			// only to root objects and warns when it is given a child.
			go.transform.root.gameObject.dontDestroy = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = Find(type, true);
			return all.Length > 0 ? all[0] : null;
		}
		public static Object[] FindObjectsOfType(Type type) { return Find(type, false); }

		static Object[] Find(Type type, bool first)
		{
			var found = new List<Object>();
			if (type == typeof(GameObject))
			{
				foreach (GameObject go in Engine.objects)
					if (go.InScene && go.activeInHierarchy) { found.Add(go); if (first) break; }
				return found.ToArray();
			}
			foreach (Component c in Engine.components)
				if (type.IsInstanceOfType(c) && !c.destroyed && c.gameObject.InScene && c.gameObject.activeInHierarchy)
				{ found.Add(c); if (first) break; }
			return found.ToArray();
		}

		public static Object Instantiate(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			return Clone(original, src.transform.position, src.transform.rotation);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		// Copies the hierarchy with MemberwiseClone, then points references into it at the copies.
		static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = Copy(src, null, map);
			root.name = src.name + "(Clone)";
			root.transform.localScale = src.transform.localScale;
			root.transform.position = position;
			root.transform.rotation = rotation;
			var copies = new List<Component>();
			foreach (Object o in map.Values)
				if (o is Component) copies.Add((Component)o);
			foreach (Component c in copies)
				Remap(c, map);
			foreach (Component c in copies)
				c.EngineCloned();
			Engine.Register(root);
			Engine.AwakeCopy(root);
			return map[original];
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = (GameObject)src.MemberwiseClone();
			go.components = new List<Component>();
			go.isPrefab = go.dontDestroy = go.destroyed = false;
			map[src] = go;
			foreach (Component c in src.components)
			{
				// MemberwiseClone copies every field, private and non-serialized ones too, whereas
				// Unity's Instantiate copies only serialized fields and leaves the rest at their
				// initial values.
				var cc = (Component)c.MemberwiseClone();
				cc.go = go;
				cc.EngineReset();
				if (cc is Transform) go.tr = (Transform)cc;
				go.components.Add(cc);
				map[c] = cc;
			}
			Transform t = go.transform;
			t.children = new List<Transform>();
			t.parentT = parent;
			if (parent != null) parent.children.Add(t);
			foreach (Transform child in src.transform.children)
				Copy(child.gameObject, t, map);
			return go;
		}

		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			List<FieldInfo> fields;
			if (!fieldCache.TryGetValue(c.GetType(), out fields))
			{
				fields = new List<FieldInfo>();
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
					fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				fieldCache[c.GetType()] = fields;
			}
			foreach (FieldInfo f in fields)
			{
				object v = f.GetValue(c);
				if (v == null) continue;
				Object o = v as Object;
				if (o != null) { Object copy; if (map.TryGetValue(o, out copy)) f.SetValue(c, copy); }
				else if (v is Delegate) f.SetValue(c, null);
				else if (v is Array || (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
				{
					IList list = v is Array ? (IList)((Array)v).Clone() : (IList)Activator.CreateInstance(f.FieldType, v);
					for (int i = 0; i < list.Count; i++)
					{
						Object e = list[i] as Object, copy;
						if (e != null && map.TryGetValue(e, out copy)) list[i] = copy;
					}
					f.SetValue(c, list);
				}
			}
		}
	}
}
