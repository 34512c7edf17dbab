using UnityEngine;

/// <summary>
/// Flies the menu camera between the menu view (facing the boards) and the screen view (facing the
/// spot a board is brought to, such as the exit board).
/// </summary>
public class UICameraController : MonoBehaviour {

	#region Singleton
	public static UICameraController SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(UICameraController)) as UICameraController;
			}
			return _instance;
		}
	}

	private static UICameraController _instance = null;
	#endregion

	// Local positions of the camera for each view, and its flying speed in units a second.
	public Vector3 menuView;
	public Vector3 screenView;
	public float speed = 40;

	Vector3 target;

	void Awake ()
	{
		target = transform.localPosition;
	}

	public void setCurrentStateTo(UICAMERA_STATES state)
	{
		target = (state == UICAMERA_STATES.SCREEN_TO_MAINMENU) ? menuView : screenView;
		// SHOW_SCREEN comes from a level, where the flight is not seen: the camera is put there at once.
		if(state == UICAMERA_STATES.SHOW_SCREEN){
			transform.localPosition = target;
		}
	}

	void Update ()
	{
		transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, speed * Time.deltaTime);
	}
}
