using UnityEngine;

/// <summary>
/// The popup flags that the game's screens read. While the game popup is up it draws the Alright
/// button, and only its tap closes the popup.
/// </summary>
public class PopUpManager : MonoBehaviour {

	#region Singleton
	public static PopUpManager SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(PopUpManager)) as PopUpManager;
			}
			return _instance;
		}
	}

	private static PopUpManager _instance = null;
	#endregion

	public bool isGamePopUp;
	public bool isLevelClear;
	public bool isLevelFailed;
	public bool isLevelClearBike;
	public bool isLevelFailedBike;
	public bool isGameoverChaseSurvival;

	public void resetValue()
	{
		isGamePopUp = false;
		isLevelClear = false;
		isLevelFailed = false;
		isLevelClearBike = false;
		isLevelFailedBike = false;
		isGameoverChaseSurvival = false;
	}

	void OnGUI ()
	{
		if(isGamePopUp){
			if(gui.Button(380, 420, 200, 70, IMAGE_TYPE.BTN_ALRIGHT_NORMAL, IMAGE_TYPE.BTN_ALRIGHT_ACTIVE)){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK, transform);
				isGamePopUp = false;
			}
		}
	}
}
