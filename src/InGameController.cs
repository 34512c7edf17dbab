using UnityEngine;

/// <summary>
/// The robbery level's state: the flags the HUD reads and sets, the money robbed and the countdown
/// clock. Flags that no class of the game raises stay plain fields.
/// </summary>
public class InGameController : MonoBehaviour {

	#region Singleton
	public static InGameController SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(InGameController)) as InGameController;
			}
			return _instance;
		}
	}
	
	private static InGameController _instance = null;
	#endregion

	public int 		currentLevelNo;
	public int 		minutes = 3;
	public int 		seconds;
	public string 	timeText = "00:00";
	public float 	startTime = 2f;
	public int 		tableMoney = 500;
	public int 		moneyEarned;
	public float 	moneyfillupbarsize;
	public float 	noiseValue;
	public int 		redAlarmCount;

	public bool isDoorKey1, isDoorKey2, isDoorKeyLock1, isDoorKeyLock2, isGUiKeyShowing;
	public bool isLetterPad, isLetterPad3rdLevel, showLetterPadPopup, insideLocker;
	public bool isButtonSwitch, isObjectiveCameraPanning, isComputerPassword, isComputerPasswordAccessGranted;
	public bool isRobProgressBarShow, isSearching, isSearchingKeyGot, isLazer;
	public bool pressBtnOnce, actionforUpordownPressed, backgroundGamePaused;
	public bool isShowHelpPopup, robPopupShow, avoidCameraPopup, goInsidePopup;
	public POPUPTYPE currentPopup;

	void Start()
	{
		// The scenes are named Level1..Level3.
		currentLevelNo = int.Parse(Application.loadedLevelName.Substring(5));
		timeText = minutes.ToString("00") + ":" + seconds.ToString("00");
		InvokeRepeating("updateCountDown", 1.0f, 1.0f);
	}

	/// <summary>
	/// One second less while the level is live (not during the tutorial, the game popup or the
	/// pause). Blinks from 30 s left and fails the level at 00:00.
	/// </summary>
	void updateCountDown()
	{
		if (GameManager.SharedInstance.isGamePause || PopUpManager.SharedInstance.isGamePopUp)
			return;
		seconds --;
		if (seconds < 0)
		{
			seconds = 59;
			minutes --;
		}
		timeText = minutes.ToString("00") + ":" + seconds.ToString("00");
		if (minutes <= 0 && seconds == 30)
		{
			GameManager.SharedInstance.startBlinking();
		}
		if (minutes <= 0 && seconds <= 0)
		{
			CancelInvoke("updateCountDown");
			PopUpManager.SharedInstance.isLevelFailed = true;
			LeanTweenManager.SharedInstance.setCurrentTween(LEANTWEEN_STATES.LEVELFAILD_POPUP);
		}
	}

	/// <summary>
	/// The exit is open: the level is cleared. Three stars, one less if a table was left, one less
	/// if an alarm went off.
	/// </summary>
	public void checkAfterCompletion()
	{
		CancelInvoke("updateCountDown");
		int stars = 3;
		if (System.Array.IndexOf(Salman.SharedInstance.TablesMoneyEarnedOrNot, false) != -1)
			stars --;
		if (redAlarmCount > 0)
			stars --;
		GameManager.SharedInstance.noOfStars = stars;
		PlayerPrefs.SetInt("moneyrobbedlevel" + currentLevelNo, moneyEarned);
		PopUpManager.SharedInstance.isLevelClear = true;
		LeanTweenManager.SharedInstance.setCurrentTween(LEANTWEEN_STATES.LEVELCLEARED_POPUP);
	}
}
