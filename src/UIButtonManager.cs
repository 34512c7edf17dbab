using UnityEngine;

/// <summary>
/// The 3D menu's parts that GameManager reaches: the camera whose ray picks the tapped button, and
/// the menu boards (board 5 is the exit board that the back key brings in).
/// </summary>
public class UIButtonManager : MonoBehaviour {

	#region Singleton
	public static UIButtonManager SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(UIButtonManager)) as UIButtonManager;
			}
			return _instance;
		}
	}

	private static UIButtonManager _instance = null;
	#endregion

	public Camera UICamera;
	public GameObject[] currentBoard;
}
