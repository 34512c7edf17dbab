// Part of the stand-in for the Unity engine (written from the callers): renderers and materials (nothing is drawn in 3D).
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		Material mat;
		public bool enabled = true;
		// Each renderer holds its own material, made on first use.
		public Material material { get { return mat ?? (mat = new Material()); } }
		internal override void EngineCloned() { if (mat != null) mat = new Material(mat); }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
}
