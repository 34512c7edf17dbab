using UnityEngine;

/// <summary>
/// A drag puzzle. The HUD hides its controls while one is in the scene.
/// </summary>
public class DragController : MonoBehaviour {

	#region Singleton
	public static DragController SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(DragController)) as DragController;
			}
			return _instance;
		}
	}
	
	private static DragController _instance = null;
	#endregion
}
