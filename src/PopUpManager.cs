using UnityEngine;

/// <summary>
/// The popup flags that the game's screens read. While the game popup is up it draws the Alright
/// button, and only its tap closes the popup. While a level-end flag is up it draws that popup with
/// Replay and Menu, which load as the pause menu's do.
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
		if(isLevelClear || isLevelFailed || isLevelClearBike || isLevelFailedBike || isGameoverChaseSurvival){
			showLevelEndPopup();
		}
	}

	// The stars on a cleared level, the coins calculateRewards paid on a bike one.
	void showLevelEndPopup()
	{
		GameManager game = GameManager.SharedInstance;
		gui.DrawTexture(0, 0, 960, 640, IMAGE_TYPE.TEX_FADE);
		gui.DrawTexture(154, 100, 652, 460, isLevelClear ? IMAGE_TYPE.TEX_CLEAR : isLevelFailed ? IMAGE_TYPE.TEX_FAILED_ROBBERY
			: isLevelClearBike ? IMAGE_TYPE.TEX_CLEAR_BIKE : isLevelFailedBike ? IMAGE_TYPE.TEX_FAILED_BIKE : IMAGE_TYPE.TEX_GAMEOVER_CHASE_SURVIVAL);
		if(isLevelClear || isLevelClearBike){
			for(int i = 0; i < game.noOfStars; i++){
				gui.DrawTexture(330 + i * 100, 220, 100, 100, IMAGE_TYPE.TEX_STAR_LEFT + i);
			}
		}
		if(isLevelClearBike || isLevelFailedBike || isGameoverChaseSurvival){
			gui.Label(330, 340, 300, 50, "" + (isLevelFailedBike ? BikeController.SharedInstance.rewardConsolation : BikeController.SharedInstance.rewardTotatReward), 30, Color.yellow, TextAnchor.MiddleCenter);
		}
		// The back key does what Menu does; back on the survival game over is left to GameManager, which pauses then.
		if(gui.Button(250, 470, 190, 70, IMAGE_TYPE.BTN_REPLAY_LOGO_NORMAL, IMAGE_TYPE.BTN_REPLAY_LOGO_ACTIVE)){
			game.isPopupshowingTimer = true;
			// As in the pause menu, LoadInGame reads the level's name before MAIN_MENU loads.
			Application.LoadLevel("MAIN_MENU");
			StartCoroutine(game.LoadInGame(Application.loadedLevelName, 0.05f, GameStates.currentState == GAME_STATE.INGAMEROBERY));
			resetValue();
		}else if(gui.Button(520, 470, 190, 70, IMAGE_TYPE.BTN_MAINMENU_LOGO_NORMAL, IMAGE_TYPE.BTN_MAINMENU_LOGO_ACTIVE) || (gui.isBackKeyPressed && !isGameoverChaseSurvival)){
			gui.isBackKeyPressed = false;
			StartCoroutine(game.LoadInGame("MAIN_MENU", 0.05f, false));
			MySound.playSound(SOUND_CLIP.BG, PlayBGSound.SharedInstance.myBGSound, true);
			UICameraController.SharedInstance.setCurrentStateTo(UICAMERA_STATES.SHOW_SCREEN);
			game.currentState = GAME_STATE.LEVELSELECTION;
			resetValue();
		}
	}
}
