// Part of the stand-in for the Unity engine (written from the callers): Component and Behaviour.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.tr; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } }
		public bool CompareTag(string tag) { return go.tag == tag; }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		// The loop calls this once a frame on components of active scene objects (built-ins override it).
		internal virtual void EngineStep() { }
		// Called on each copy that Instantiate makes, after references are remapped.
		internal virtual void EngineCloned() { }
		// Clears the engine's bookkeeping in a fresh copy.
		internal virtual void EngineReset() { }
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (value == on) return;
				on = value;
				var mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && go.activeInHierarchy && !destroyed)
					Engine.Call(mb, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}
}
