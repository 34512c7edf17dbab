// Part of the stand-in for the Unity engine (written from the callers): a pinhole camera over the 960x640 screen.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType(typeof(Camera)))
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		float HalfTan { get { return Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		// Screen pixels (y up) to the camera's frame at depth 1.
		Vector3 Local(Vector3 p)
		{
			float t = HalfTan;
			return new Vector3((p.x / Screen.width * 2 - 1) * t * aspect, (p.y / Screen.height * 2 - 1) * t, 1);
		}

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.rotation * Local(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + transform.rotation * (Local(position) * position.z); }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float t = HalfTan;
			return new Vector3((v.x / (v.z * t * aspect) + 1) / 2 * Screen.width, (v.y / (v.z * t) + 1) / 2 * Screen.height, v.z);
		}
	}
}
