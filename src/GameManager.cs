/*
 * Runs the game's screen flow as one persistent Unity component that survives scene loads. Start
 * registers a parameterless handler for each GAME_STATE with GameStates, then a coroutine moves
 * from the splash screens to the main menu. The menu-style handlers raycast taps into
 * GetCurrentUIButton, while the in-game handlers draw an immediate-mode HUD and read its buttons
 * through gui. Scene changes go through LoadInGame, which only sets flags and enters LOADING;
 * Update then drives sceneDownload, which loads the scene and restores the state held in
 * currentState. isGamePause gates input across handlers, and PlayerPrefs hold coins, unlocks,
 * upgrades and tutorial flags, which are seeded on the first launch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class GameManager : MonoBehaviour {
	
#region  GameState
	/// <summary>
	/// State to enter once a scene load finishes: sceneDownload passes it to GameStates after the
	/// new scene is active. Level buttons and the pause menu's Menu button set it before or
	/// alongside LoadInGame.
	/// </summary>
	public GAME_STATE currentState;
	public GAME_STATE nextCurrentState;
	public CurrentState _currentState;
#endregion  GameState


#region private variables

	/// <summary>
	/// Cached in Awake and used as the position source for one-shot button sounds.
	/// </summary>
	public Transform myTransform;
	
	/// <summary>
	/// Set during splash, loading, pause and the robbery tutorial overlay. While true, ButtonClick
	/// ignores input and the in-game handlers set GUI.enabled to false.
	/// </summary>
	public bool isGamePause;
	public bool isSoundPause;
	
	public bool isResult;
	
	/// <summary>
	/// Level index picked by the level buttons (0 to 4). The survival modes use -1, and Loading
	/// hides the tip text for that value.
	/// </summary>
	public int loadLevelNum;
	public float rightBounds;
	public float leftBounds;
	
	public int totalGameCoins;
	
	public int levelUnlock;
	
	public int noOfStars;
	/// <summary>
	/// Filled by setLoadingMassage with nine entries; loadRanMass indexes into it.
	/// </summary>
	public string[] loadingMassage;
	
	public GameObject[] starEffect;
	public GameObject ShuffleCard;
	
	public GameObject myBackGround;
	public GameObject myUICamera;
	public bool isShuffleGame;
	
	public bool isCutScenePlaying;
	public bool showallPopus;
	public bool isPopupshowingTimer;
	
	/// <summary>
	/// Scene name that sceneDownload loads, and then compares against Application.loadedLevelName
	/// to detect completion.
	/// </summary>
	string currentLevelName = string.Empty;
	public string currentLevel = string.Empty;
	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so (0, 9) yields 0 to 8, which covers
	/// exactly the nine tips.
	/// </summary>
	private int loadRanMass;
	/// <summary>
	/// While true, Update calls sceneDownload every frame. It is cleared once the target scene is
	/// the loaded one.
	/// </summary>
	bool isLoading;
	/// <summary>
	/// Fake load progress from 0 to 1. It drives the width of the loading bar and decides when the
	/// real load starts.
	/// </summary>
	float download;
	/// <summary>
	/// Copied from LoadInGame's last argument. It decides whether the game popup is opened after
	/// the load.
	/// </summary>
	bool isGamePopUP;
	/// <summary>
	/// Keeps Application.LoadLevel to a single call per load, because sceneDownload keeps running
	/// on the following frames.
	/// </summary>
	bool iscallonce;
	public bool isUIAnimationPlaying;
	static GameManager _instance;
	/// <summary>
	/// Object hit by the last raycast in ButtonClick. GetCurrentUIButton plays animations on it, so
	/// any outside call reuses whatever object was hit last.
	/// </summary>
	GameObject btnNameObj;	
	bool isConection;
	public GameManager ()
	{
	}

#endregion   private variables
	#region SINGLETON
	
	/// <summary>
	/// First instance to run Awake. Awake uses it to spot and destroy duplicates. SharedInstance is
	/// separate: it lazily finds any GameManager in the scene.
	/// </summary>
	public static GameManager current = null;
	
	public static GameManager SharedInstance{
		get{
			if(_instance == null){
				// Looked up only while the cached reference is null, including after the cached
				// object has been destroyed (Unity null). The setter can override the cached
				// value.
				_instance = FindObjectOfType(typeof(GameManager)) as GameManager;
			}

			return _instance;
		}
		
		set{
			_instance = value;
		}
	}
	
	
	/// <summary>
	/// The first instance is kept across scene loads. Any later copy destroys its own GameObject
	/// and returns, so reloading a scene that contains a GameManager does not create a second one.
	/// </summary>
	public void Awake(){
		
		if (current != null && current != this) {
			Destroy (gameObject);
			return;
		} else {
			DontDestroyOnLoad (gameObject);
			current = this;
			myTransform = transform;
		}
		
		// Only the surviving instance gets here: a duplicate has returned above.
		if(myTransform.gameObject.GetComponent<GUIManager> () == null){
			// Ensures a GUIManager sits on the same GameObject, so it shares this object's
			// lifetime.
			myTransform.gameObject.AddComponent<GUIManager> ();
		}	
		// Only single touches are reported, so Input.mousePosition and GetMouseButtonDown follow
		// one finger.
		Input.multiTouchEnabled = false;
	}

	#endregion
	
	
	// Use this for initialization
	void Start ()
	{
	
		// Handlers must be registered first. The coroutine's body runs up to its first yield
		// inside StartCoroutine, so SPLASHSCREEN is set during this Start call.
		RegisterGameStates();
		StartCoroutine (waitForMainMenu ());
		rightBounds = 21.28f;	
		leftBounds = -6.25f;
		setLoadingMassage ();

		// The seeding must come before the read. On a first launch a missing key reads as 0, so
		// without seeding levelUnlock would be 0 instead of 1.
		setPlayerPref();
		getPlayerPref();	
		
		FlurryIntegration.SharedInstance.LogEventsFlurry("MAINMENU");
	}
	
	/// <summary>
	/// Writes default values only while the SetPlayerPref key reads 0, which includes when it is
	/// missing. It sets that key to 1 at the end, so the seeding happens once per install. On that
	/// first run UIBikeUpgradeController.SharedInstance must already exist. Cycle stats start at 1,
	/// bike nitro and acceleration at 3, and levelUnlock at 1.
	/// </summary>
	void setPlayerPref(){
		
		if(PlayerPrefs.GetInt("SetPlayerPref")==0){
			
			PlayerPrefs.SetInt("totalGameCoins",0);
			PlayerPrefs.SetInt("upgradeCycle_nitroSpeed",1);
			PlayerPrefs.SetInt("upgradeCycle_maxBikeSpeed",1);
			PlayerPrefs.SetInt("upgradeCycle_accelerationValue",1);
			PlayerPrefs.SetInt("upgradeCycle_maxHealth",1);
			PlayerPrefs.SetInt("isBikeActive",0);
			PlayerPrefs.SetInt("upgradeBike_nitroSpeed",3);
			PlayerPrefs.SetInt("upgradeBike_maxBikeSpeed",1);
			PlayerPrefs.SetInt("upgradeBike_accelerationValue",3);
			PlayerPrefs.SetInt("upgradeBike_maxHealth",1);
			PlayerPrefs.SetInt("upgradeFight_healthPack",0);
			PlayerPrefs.SetInt("levelUnlock",1);
			
			PlayerPrefs.SetInt("tutorial",0);
			PlayerPrefs.SetInt("tutorialRobbery",0);
			PlayerPrefs.SetInt("moneyrobbedlevel1",0);
			PlayerPrefs.SetInt("moneyrobbedlevel2",0);
			PlayerPrefs.SetInt("moneyrobbedlevel3",0);
			
			// Writes one key per entry, named by the bonusID value converted to a string, and sets
			// each to 0.
			for(int i=0;i<UIBikeUpgradeController.SharedInstance.bonusPurchased.Length;i++){
					
				PlayerPrefs.SetInt(""+UIBikeUpgradeController.SharedInstance.bonusID[i],0);
				
			}
			
			PlayerPrefs.SetInt("SetPlayerPref",1);
		}
	}
	
	/// <summary>
	/// Copies the stored values into fields once, during Start. Later preference writes elsewhere
	/// are not seen here, so Store shows whatever totalGameCoins currently holds.
	/// </summary>
	void getPlayerPref(){
		totalGameCoins = PlayerPrefs.GetInt("totalGameCoins");
		levelUnlock = PlayerPrefs.GetInt("levelUnlock");
	}
	
	
	/// <summary>
	/// The array is rebuilt on each call. The entry count of nine must stay in step with the
	/// Random.Range upper bound in LoadInGame.
	/// </summary>
	void setLoadingMassage(){
		loadingMassage = new string[9];
		loadingMassage[0] = "Don't make too much noise while robbing.";
		loadingMassage[1] = "You will lose a star if you get detected at least once.";
		loadingMassage[2] = "Upgrade your vehicle in store.";
		loadingMassage[3] = "Purchase bonuses in store.";
		loadingMassage[4] = "Unlock survival mode by finishing the game";
		loadingMassage[5] = "You will lose a star if you don't rob all the money.";
		loadingMassage[6] = "Earn attractive rewards by earning three stars";
		loadingMassage[7] = "In fight mode, rob as much as you can before the next wave.";
		loadingMassage[8] = "When you are detected, security camera lights will turn red.";
		

	}
	
	#region  Game State Function
	
	/// <summary>
	/// Maps fifteen states to handlers. Several menu states (MAINMENU, CREDITS, EXIT, CUTSCENE,
	/// HELP) share the same behaviour through ButtonClick. ShuffleGame is not registered here.
	/// </summary>
	public void RegisterGameStates()
	{
		GameStates.RegisterStates(GAME_STATE.SPLASHSCREEN, SplashScreen);
		GameStates.RegisterStates(GAME_STATE.NIF_SCREEN, NicScreen);
		GameStates.RegisterStates(GAME_STATE.MAINMENU, MainMenu);
		GameStates.RegisterStates(GAME_STATE.LOADING, Loading);
		GameStates.RegisterStates(GAME_STATE.LEVELSELECTION, LevelSelection);
		GameStates.RegisterStates(GAME_STATE.LEVELSURVIVAL, LevelSurvival);
		GameStates.RegisterStates(GAME_STATE.CUTSCENE, CutScene);
		GameStates.RegisterStates(GAME_STATE.INGAME, InGame);
		GameStates.RegisterStates(GAME_STATE.INGAMEROBERY, InGameRobery); 
		GameStates.RegisterStates(GAME_STATE.INGAMEFIGHT, InGameFight); 
		GameStates.RegisterStates(GAME_STATE.PAUSEMENU, PauseMenu);
		GameStates.RegisterStates(GAME_STATE.CREDITS, Credits);
		GameStates.RegisterStates(GAME_STATE.HELP, Helps);
		GameStates.RegisterStates(GAME_STATE.STORE, Store);		
		GameStates.RegisterStates(GAME_STATE.EXIT, Exit);
	}
	
	/// <summary>
	/// isGamePause stays true for the whole sequence, so ButtonClick ignores taps. WaitForSeconds
	/// uses scaled time, so the 3 s splash plus 6 s second screen (9 s in total) assumes
	/// Time.timeScale is 1.
	/// </summary>
	IEnumerator waitForMainMenu(){
		
		isGamePause = true;
		GameStates.SetCurrent_State_TO(GAME_STATE.SPLASHSCREEN);
		yield return new WaitForSeconds(3);
		GameStates.SetCurrent_State_TO(GAME_STATE.NIF_SCREEN);
		yield return new WaitForSeconds(6);
		isGamePause = false;
		GameStates.SetCurrent_State_TO(GAME_STATE.MAINMENU);	
		LeanTweenManager.SharedInstance.setCurrentTween(LEANTWEEN_STATES.MAIN_MENU);
	}	
	
	public void NicScreen(){
		// Full-screen draws use the 960 by 640 rectangle, as every full-screen draw in this class
		// does.
		gui.DrawTexture(0, 0, 960, 640, IMAGE_TYPE.TEX_DALTEBEX);
	}
	
	public void SplashScreen(){
		gui.DrawTexture(0, 0, 960, 640, IMAGE_TYPE.TEX_INGAME_SPLASH);
	}	
	

	
	public void MainMenu(){	
		// These states have no GUI of their own here; input comes from raycasts against the 3D UI
		// in ButtonClick.
		ButtonClick();
	}
	
	public void Credits(){
		ButtonClick();
	}
	
	public void Exit(){
		ButtonClick();
	}
	
	public void CutScene(){
		ButtonClick();
	}
	
	public void Helps(){
		ButtonClick();
	}
	
	public void Store(){
		ButtonClick();
		// The coin label is refreshed on every call while in STORE, guarded in case the store
		// controller is not in the current scene.
		if(UIBikeUpgradeController.SharedInstance!=null){
			UIBikeUpgradeController.SharedInstance.TotalCoin.text = totalGameCoins.ToString();
		}
	}
	
	public void InGame(){
		
		// GUI.enabled is driven by isGamePause so that GUI controls drawn after this point do not
		// react while paused.
		if (isGamePause) {
			GUI.enabled = false;
		} else {
			GUI.enabled = true;
		}
		
		// Pause is triggered by the button or the back key, but the back key is ignored while
		// either bike level-clear or level-failed popup is up. The inner check makes a press while
		// already paused do nothing.
		if (gui.Button(904, 5, 54, 49, IMAGE_TYPE.BTN_PAUSE_NORMAL,IMAGE_TYPE.BTN_PAUSE_ACTIVE) || (gui.isBackKeyPressed && !PopUpManager.SharedInstance.isLevelClearBike && !PopUpManager.SharedInstance.isLevelFailedBike)) {
			if (!isGamePause) {
				gui.isBackKeyPressed = false;
				isGamePause = true;
				GameStates.SetCurrent_State_TO(GAME_STATE.PAUSEMENU);
			}
			
		}
	}
	
	/// <summary>
	/// Same pause logic as InGame, using the same button rectangle and the same bike popup flags.
	/// </summary>
	public void InGameFight(){
		
		if (isGamePause) {
			GUI.enabled = false;
		} else {
			GUI.enabled = true;
		}
		
		if (gui.Button(904, 5, 54, 49, IMAGE_TYPE.BTN_PAUSE_NORMAL,IMAGE_TYPE.BTN_PAUSE_ACTIVE) || (gui.isBackKeyPressed && !PopUpManager.SharedInstance.isLevelClearBike && !PopUpManager.SharedInstance.isLevelFailedBike)) {
			if (!isGamePause) {
				gui.isBackKeyPressed = false;
				isGamePause = true;
				GameStates.SetCurrent_State_TO(GAME_STATE.PAUSEMENU);
			}
			
		}
		
	}
	
	public void InGameRobery(){

		if (isGamePause) {
			GUI.enabled = false;
		} else {
			GUI.enabled = true;
		}
		// Scaling is applied before any drawing, so that every rectangle below uses the scaled
		// coordinate space.
		gui.setGUIScale();
		gui.DrawTexture(0, 0, 960, 58, IMAGE_TYPE.TEXT_BLACKSTRIP);
		
		// Movement and action controls are drawn only when there is no DragController, no locker
		// password entry and no game popup. Otherwise only the pause button and HUD remain.
		if(DragController.SharedInstance == null && !PasswordController.SharedInstance.isLokerPassword && !PopUpManager.SharedInstance.isGamePopUp){

			//left arrow button
			if (gui.RepeatButton(24.79f, 535.06f, 89, 89, 
			                     IMAGE_TYPE.BTN_ARROW_LEFT_NORMAL,IMAGE_TYPE.BTN_ARROW_LEFT_ACTIVE)) {
				// A RepeatButton reports true on every frame it is held, so moveLeft runs once per
				// frame while held. Left movement is blocked by isDoorKeyLock1, whereas right
				// movement is blocked by isDoorKeyLock2.
				InGameController.SharedInstance.isRobProgressBarShow = false;
				if(!InGameController.SharedInstance.pressBtnOnce && !InGameController.SharedInstance.isLazer && !InGameController.SharedInstance.isDoorKeyLock1 && !Salman.SharedInstance.isEnemyColliding && !InGameController.SharedInstance.backgroundGamePaused && !InGameController.SharedInstance.actionforUpordownPressed && !InGameController.SharedInstance.isObjectiveCameraPanning){
					Salman.SharedInstance.moveLeft ();
				}
			}
			
			//right arrow button
			if (gui.RepeatButton(133.7f, 535.06f, 89, 89, 
			                     IMAGE_TYPE.BTN_ARROW_RIGHT_NORMAL,IMAGE_TYPE.BTN_ARROW_RIGHT_ACTIVE)) {
				InGameController.SharedInstance.isRobProgressBarShow = false;
				if(!InGameController.SharedInstance.pressBtnOnce && !InGameController.SharedInstance.isLazer && !InGameController.SharedInstance.isDoorKeyLock2 && !Salman.SharedInstance.isEnemyColliding && !InGameController.SharedInstance.backgroundGamePaused && !InGameController.SharedInstance.actionforUpordownPressed && !InGameController.SharedInstance.isObjectiveCameraPanning){
					Salman.SharedInstance.moveRight ();
				}
			}
			
			//to stop the player on release
			if(!InGameController.SharedInstance.pressBtnOnce && !InGameController.SharedInstance.isLazer && !Salman.SharedInstance.isEnemyColliding && !InGameController.SharedInstance.backgroundGamePaused && !InGameController.SharedInstance.actionforUpordownPressed && !InGameController.SharedInstance.isObjectiveCameraPanning && Salman.SharedInstance) {
				if(!(gui.Contains_POS(133.7f, 535.06f, 89, 89))&& !(gui.Contains_POS(24.79f, 535.06f, 89, 89))&& !(gui.Contains_POS(845.2f, 535.06f, 89, 89))){
					Salman.SharedInstance.setCurrentStateTo(SALMAN_STATES.STANDINGIDLE);
				}
			}
			if (Salman.SharedInstance) {
				
				//door open close button
				if(Salman.SharedInstance.currentTableNo!=-1){
					if(gui.RepeatButton(845.2f, 535.06f, 89, 89, IMAGE_TYPE.BTN_ACTION_BUTTON_NORMAL,IMAGE_TYPE.BTN_ACTION_BUTTON_ACTIVE)){
						if(InGameController.SharedInstance.insideLocker){
							PasswordController.SharedInstance.setLockerPassword();
							InGameController.SharedInstance.insideLocker = false;
						}
						
						if(Salman.SharedInstance.currentTableNo!=-1){
							Salman.SharedInstance.turnTheSalman();
						
							if(InGameController.SharedInstance.currentLevelNo == 3){
								// In level 3, tables 16 and 17 can only be robbed, and they set
								// isSearching, until isSearchingKeyGot becomes true.
								if(Salman.SharedInstance.currentTableNo==16 || Salman.SharedInstance.currentTableNo==17){
									if(!InGameController.SharedInstance.isSearchingKeyGot){
										InGameController.SharedInstance.isSearching = true;
										// TablesMoneyEarnedOrNot is indexed from 0 while table
										// numbers start at 1; for example, table 16 uses index 15.
										// Money is robbed only from a table not already marked.
										if(!Salman.SharedInstance.TablesMoneyEarnedOrNot[Salman.SharedInstance.currentTableNo-1]){
											Salman.SharedInstance.robTheMoney(InGameController.SharedInstance.startTime);
										}
									}
								}else{
									if(!Salman.SharedInstance.TablesMoneyEarnedOrNot[Salman.SharedInstance.currentTableNo-1]){
										Salman.SharedInstance.robTheMoney(InGameController.SharedInstance.startTime);
									}
								}
							}else{
								if(!Salman.SharedInstance.TablesMoneyEarnedOrNot[Salman.SharedInstance.currentTableNo-1]){
									Salman.SharedInstance.robTheMoney(InGameController.SharedInstance.startTime);
								}
							}
						}
					
						// Pressing the action button dismisses a help popup and restores the
						// Time.timeScale of 1 that showHelpPopups set to 0.
						if(InGameController.SharedInstance.isShowHelpPopup){
							Time.timeScale = 1;
							InGameController.SharedInstance.isShowHelpPopup = false;
						}
					}
					
				}else if(gui.Button(845.2f, 535.06f, 89, 89, IMAGE_TYPE.BTN_ACTION_BUTTON_NORMAL,IMAGE_TYPE.BTN_ACTION_BUTTON_ACTIVE)){
				
					// Every matching interaction below runs on the same press, in this order. A
					// punch starts only while colliding with an enemy and not already punching.
					if (Salman.SharedInstance.isEnemyColliding && Salman.SharedInstance.currentState!=SALMAN_STATES.PUNCH) {
						
						Salman.SharedInstance.setCurrentStateTo(SALMAN_STATES.PUNCH);
					}
					if (InGameController.SharedInstance.isDoorKey1){
						InGameController.SharedInstance.isDoorKey1 = false;
						DoorKey1.SharedInstance.isKeyCollected = true;
					}
					if(InGameController.SharedInstance.isButtonSwitch)
					{
						CameraPan1stLevel.SharedInstance.setMovingflagTrue();
						InGameController.SharedInstance.isObjectiveCameraPanning = true;
						InGameController.SharedInstance.isButtonSwitch = false;
					}
					if(InGameController.SharedInstance.isComputerPassword && InGameController.SharedInstance.isComputerPasswordAccessGranted)
					{
						HackingCamera.SharedInstance.setCameraOff();
					}
					// The lock is consumed once: its object is hidden, the key HUD icon is
					// cleared, and then checkAfterCompletion is called.
					if (InGameController.SharedInstance.isDoorKeyLock2){
						InGameController.SharedInstance.isDoorKeyLock2 = false;
						KeyLock2.SharedInstance.gameObject.SetActive(false);
						InGameController.SharedInstance.isGUiKeyShowing = false;
						InGameController.SharedInstance.checkAfterCompletion();
					}
					if (InGameController.SharedInstance.isDoorKey2){
						InGameController.SharedInstance.isDoorKey2 = false;
						DoorKey2.SharedInstance.isKeyCollected = true;
					}
					if(InGameController.SharedInstance.isLetterPad) {
						InGameController.SharedInstance.isLetterPad = false;
						// The letter pad opens only while DoorLock1's object is active. A password
						// is generated only when none exists yet, so the same password is reused
						// across openings.
						DoorLock1 doorL1 = DoorLock1.SharedInstance;
						if(doorL1.gameObject.activeSelf){
							if(PasswordController.passwordGenrator==string.Empty){
								PasswordController.SharedInstance.setLockerPassword();
							}
							
							InGameController.SharedInstance.showLetterPadPopup = true;
						}
					}
					if(InGameController.SharedInstance.isLetterPad3rdLevel){
						LetterPopup.SharedInstance.isComputerpopup = true;
						InGameController.SharedInstance.isLetterPad3rdLevel = false;
						if(PasswordController.passwordGenrator==string.Empty){
							PasswordController.SharedInstance.setLockerPassword();
						}
						
						InGameController.SharedInstance.showLetterPadPopup = true;
					}
					if(InGameController.SharedInstance.insideLocker==true){
						InGameController.SharedInstance.insideLocker = false;
						
						if(PasswordController.passwordGenrator==string.Empty){
							PasswordController.SharedInstance.setLockerPassword();
						}
						
						InGameController.SharedInstance.showLetterPadPopup = true;
					}
					// Called before canMoveDown and currentfloorNo are read below.
					Salman.SharedInstance.findCurrentDoor();
					if(Salman.SharedInstance.canMoveDown){
						
						// Setting pressBtnOnce and actionforUpordownPressed starts one floor move.
						// While they stay true, the arrow handlers and this branch ignore input,
						// which prevents a second move mid-transition.
						if(Salman.SharedInstance.currentfloorNo!=-1 && !InGameController.SharedInstance.pressBtnOnce){
							InGameController.SharedInstance.pressBtnOnce = true;
							InGameController.SharedInstance.actionforUpordownPressed = true;
							Salman.SharedInstance.moveDown ();
							
						}
					}else{
						if(Salman.SharedInstance.currentfloorNo!=-1 && !InGameController.SharedInstance.pressBtnOnce){
							InGameController.SharedInstance.actionforUpordownPressed = true;
							InGameController.SharedInstance.pressBtnOnce = true;
							Salman.SharedInstance.moveUp();
						}
					}
					if(InGameController.SharedInstance.isShowHelpPopup){
						Time.timeScale = 1;
						InGameController.SharedInstance.isShowHelpPopup = false;
					}
				}
			}
			
		}
		//pause
		if (gui.Button(789, 5, 54, 49, IMAGE_TYPE.BTN_PAUSE_INGAME_NORMAL,IMAGE_TYPE.BTN_PAUSE_INGAME_ACTIVE) || gui.isBackKeyPressed) {
			// The robbery pause checks the non-bike level clear and failed flags. It sits at a
			// different position from the pause button in InGame.
			if(!PopUpManager.SharedInstance.isLevelClear && !PopUpManager.SharedInstance.isLevelFailed){
				if (!isGamePause) {
					gui.isBackKeyPressed = false;
					isGamePause = true;
					GameStates.SetCurrent_State_TO(GAME_STATE.PAUSEMENU);
				}
			}
		}
		
		if(InGameController.SharedInstance){
			//money collect
			gui.DrawTexture(0, 65, 118, 33, IMAGE_TYPE.TEX_COINTEXTBG);
			gui.Label(5, 65,100,100, InGameController.SharedInstance.moneyEarned+"$");
			if(InGameController.SharedInstance.isGUiKeyShowing && !PopUpManager.SharedInstance.isLevelClear && !PopUpManager.SharedInstance.isLevelFailed){
				gui.DrawTexture(865, 5, 73, 49, IMAGE_TYPE.TEXT_KEYBG);
				gui.DrawTexture(865, 4, 64, 45, IMAGE_TYPE.TEX_KEY);
			 }
		}
		
		//CLOCK
		gui.DrawTexture(673, 5, 103, 50, IMAGE_TYPE.TEXT_DIGITAL_CLOCK);
		
		//CASH COLLECT BAR
		gui.DrawTexture(17, 5, 199, 45, IMAGE_TYPE.TEXT_CASH_COLLECTBG);

		//ROBBERT SOUND BG
		gui.DrawTexture(228, 3, 206, 61, IMAGE_TYPE.TEXT_ROBBERTSOUNDBG);

		if(InGameController.SharedInstance){
			//CASH COLLECT BAR MEASUREMENT
			gui.BeginGroup(56.84f, 28.92f, InGameController.SharedInstance.moneyfillupbarsize, 14);
			gui.DrawTexture(0, 0, 151, 14, IMAGE_TYPE.TEXT_CASHCOLLECTBAR);
			gui.EndGroup();
			
			//ROBBERT SOUND BAR MEASUREMENT
			gui.BeginGroup(278, 36.50f, InGameController.SharedInstance.noiseValue, 12);
			gui.DrawTexture(0, 0, 149, 12, IMAGE_TYPE.TEXT_ROBBERTSOUNDBAR);
			gui.EndGroup();
			
			//ROBERY LIMIT
			gui.DrawTexture(150, 0, 11, 46, IMAGE_TYPE.TEXT_ROBLIMIT);
            

            // Three siren icons are lit from redAlarmCount: 0 lights none, 2 lights the first two,
            // and 3 or more lights all three.
            if (InGameController.SharedInstance.redAlarmCount>=1)
            {
                gui.DrawTexture(467, 0, 43, 56, IMAGE_TYPE.TEXT_CYREN_ON);
            }
            else
            {
                gui.DrawTexture(467, 0, 43, 56, IMAGE_TYPE.TEXT_CYREN_OFF);

            }
            
            if (InGameController.SharedInstance.redAlarmCount >= 2)
            {
                gui.DrawTexture(521, 0, 43, 56, IMAGE_TYPE.TEXT_CYREN_ON);
            }
            else
            {
				gui.DrawTexture(521, 0, 43, 56, IMAGE_TYPE.TEXT_CYREN_OFF);

            }
            if (InGameController.SharedInstance.redAlarmCount >= 3)
            {
                gui.DrawTexture(575, 0, 43, 56, IMAGE_TYPE.TEXT_CYREN_ON);
				           
            }
            else
            {
				gui.DrawTexture(575, 0, 43, 56, IMAGE_TYPE.TEXT_CYREN_OFF);

            }
				
		
			//CLOCK LABEL
			 gui.Label(692, 10, 120, 60
			 	,string.Empty+InGameController.SharedInstance.timeText,21);
			 
			 // Within the last 30 seconds (minutes at or below 0 and seconds at or below 30), a
			 // red copy of the time is drawn over the normal label only while Blink holds
			 // showandHideTime true, which makes it flash.
			 if(InGameController.SharedInstance && InGameController.SharedInstance.minutes <= 0 && InGameController.SharedInstance.seconds<=30){
			 	if(showandHideTime){
			 		 gui.Label(692, 10, 120, 60
			 			,string.Empty+InGameController.SharedInstance.timeText,21,Color.red);
			 	}
			 } 
			 
			
			//HELP POPUPS
			if(InGameController.SharedInstance.isShowHelpPopup){
				
				
				showHelpPopups();
			}
			//LETTERPAD POPUP
			if(InGameController.SharedInstance.showLetterPadPopup){
				// Forwarded every frame while showLetterPadPopup is true; LetterPopup reads it
				// from there.
				LetterPopup.SharedInstance.isPopupShow = true; 
			}
			
			
		}
		
		//TUT POP UP
		if(PlayerPrefs.GetInt("tutorialRobbery")==0){
			
			isGamePause = true;
			gui.DrawTexture(0,0,960,640, IMAGE_TYPE.TEX_FADE);
			gui.DrawTexture(80, 105, 811, 419, IMAGE_TYPE.TEX_HELP_ROBERY);
			GUI.enabled = true;
			gui.Label(0, 520, 960, 100, "Tap to continue",32,2,Color.white,TextAnchor.MiddleCenter);
			if(gui.Button(0,0,960,640,string.Empty,GUIStyle.none) || gui.isBackKeyPressed) {
				gui.isBackKeyPressed = false;
				PlayerPrefs.SetInt("tutorialRobbery",1);
				LeanTweenManager.SharedInstance.setCurrentTween(LEANTWEEN_STATES.GAME_POPUP);
				PopUpManager.SharedInstance.isGamePopUp = true;
				isGamePause = false;
			}
			
		}
		
		
	}
	
	public bool isBlinking;
	public bool showandHideTime;
	
	/// <summary>
	/// Starts a 30-second blink that is not tied to any other state.
	/// </summary>
	public void startBlinking(){
		StartCoroutine(Blink (30f));
	}
	
	/// <summary>
	/// Each loop takes one second (0.5 s hidden, 0.5 s shown), so a 30 s wait gives about 30
	/// flashes and ends with the time visible. Both Time.time and WaitForSeconds are scaled, so the
	/// blink stalls while Time.timeScale is 0.
	/// </summary>
	IEnumerator Blink(float waitTime) {
	    isBlinking = true;
	    float endTime = Time.time + waitTime;
	    while(Time.time < endTime)
	    {
			showandHideTime = false;
			yield return new WaitForSeconds(0.5f);
			showandHideTime = true;
			yield return new WaitForSeconds(0.5f);
	    }
	     isBlinking = false;
	    
	}
	
	
	public void showLetterPadPopup(){
		
		// The pad follows the character: x is 200 to the left of its screen position, and the top
		// is 440 minus its screen y, so the pad rises as the character moves up the screen.
		Vector3 screenPos = Camera.main.WorldToScreenPoint(Salman.SharedInstance.transform.position);
		gui.BeginGroup(screenPos.x - 200, 440 - screenPos.y, 130, 185);
		gui.DrawTexture(0,0, 130, 185, IMAGE_TYPE.TEX_LETTERPAD);
		gui.Label(26.5f, 38.97f, 200, 60, "Your Door", 19, Color.black);
		gui.Label(29.5f, 62.86f, 200, 60, "UnLock", 19, Color.black);
		gui.Label(19.27f, 85.77f, 200, 60, "Password is", 19, Color.black);
		gui.Label(27, 119, 200, 60, PasswordController.passwordGenrator, 21, Color.black);
		gui.EndGroup();
	}

	/// <summary>
	/// Handles one popup type per call. NONE, or a type whose own flag is false, clears
	/// isShowHelpPopup. Otherwise the popup is drawn and time is frozen, but only when timeScale is
	/// exactly 1, so the pause menu's value is not overwritten. Only the avoid-camera popup closes
	/// itself on a tap; the others are closed by the action button in InGameRobery.
	/// </summary>
	public void showHelpPopups(){
		if(InGameController.SharedInstance.currentPopup==POPUPTYPE.NONE){
			InGameController.SharedInstance.isShowHelpPopup = false;
		}else if(InGameController.SharedInstance.currentPopup==POPUPTYPE.ROBPOPUP){
			if(InGameController.SharedInstance.robPopupShow){
				gui.DrawTexture(280, 213, 188, 123, IMAGE_TYPE.TEXT_ROBPOPUP);
				if(Time.timeScale==1){
					Time.timeScale=0;
				}
			}else{
				InGameController.SharedInstance.isShowHelpPopup = false;
			}
		}else if(InGameController.SharedInstance.currentPopup==POPUPTYPE.AVOIDCAMERA_POPUP){
			if(InGameController.SharedInstance.avoidCameraPopup){
				gui.DrawTexture(280, 213, 188, 123, IMAGE_TYPE.TEXT_AVOIDCAMERA_POPUP);
				if(Time.timeScale==1){
					Time.timeScale=0;
				}
				if(Input.GetMouseButtonDown(0)){
					Time.timeScale=1;
					InGameController.SharedInstance.isShowHelpPopup = false;
				}
			}else{
				InGameController.SharedInstance.isShowHelpPopup = false;
			}
		}else if(InGameController.SharedInstance.currentPopup==POPUPTYPE.GOINSIDE_POPUP){
			if(InGameController.SharedInstance.goInsidePopup){
				gui.DrawTexture(280, 213, 188, 123, IMAGE_TYPE.TEXT_GOINSIDE_POPUP);
				if(Time.timeScale==1){
					Time.timeScale=0;
				}
			}else{
				InGameController.SharedInstance.isShowHelpPopup = false;
			}
		}
	}

	
	public void PauseMenu(){
		// A tiny non-zero scale nearly freezes gameplay. GUI.enabled is forced on so the buttons
		// work even though isGamePause is true.
		Time.timeScale = 0.00001f;
		GUI.enabled = true;

		
		gui.DrawTexture(0, 0, 960, 640, IMAGE_TYPE.TEX_FADE);
		gui.DrawTexture(154, 122, 652, 397, IMAGE_TYPE.TEX_PAUSE_SCREEN);
		
		if (gui.Button(345, 245, 271, 62, 
			IMAGE_TYPE.BTN_RESUME_NORMAL,IMAGE_TYPE.BTN_RESUME_ACTIVE) || gui.isBackKeyPressed) {
			isGamePause = false;
			gui.isBackKeyPressed = false;
			// Resume returns to whichever state was active before the pause, as recorded by
			// GameStates.
			GameStates.SetCurrent_State_TO(GameStates.previousState);
			Time.timeScale=1;
			PopUpManager.SharedInstance.resetValue();
		}
		if (gui.Button(345, 320, 271, 62, 
			IMAGE_TYPE.BTN_REPLAY_NORMAL,IMAGE_TYPE.BTN_REPLAY_ACTIVE)) {
			isGamePause = false;
 			
			SharedInstance.isPopupshowingTimer = true;
			
			GameStates.SetCurrent_State_TO(GameStates.previousState);
			Time.timeScale=1;
			// Application.LoadLevel switches scenes only after the current frame, so
			// loadedLevelName below still names the running level and LoadInGame reloads that same
			// level. GameStates.currentState was just restored to the pre-pause state, so the
			// popup is requested only when that state was the robbery.
			Application.LoadLevel("MAIN_MENU");
			
			if(GameStates.currentState==GAME_STATE.INGAMEROBERY){
				StartCoroutine (SharedInstance.LoadInGame( Application.loadedLevelName ,0.05f , true));
			}else{
				StartCoroutine (SharedInstance.LoadInGame( Application.loadedLevelName ,0.05f , false));
			}
			PopUpManager.SharedInstance.resetValue();	
		}
		if (gui.Button(345, 398, 271, 62, 
			IMAGE_TYPE.BTN_MENU_NORMAL,IMAGE_TYPE.BTN_MENU_ACTIVE)) {
			Time.timeScale=1;
			isGamePause = false;
			GameStates.SetCurrent_State_TO(GameStates.previousState);
			// After loading MAIN_MENU, sceneDownload enters currentState, which is set to
			// LEVELSELECTION here, so the player lands on level selection.
			StartCoroutine (SharedInstance.LoadInGame("MAIN_MENU", 0.05f , false));
			
			MySound.playSound(SOUND_CLIP.BG, PlayBGSound.SharedInstance.myBGSound,true);	
			UICameraController.SharedInstance.setCurrentStateTo(UICAMERA_STATES.SHOW_SCREEN);
			SharedInstance.currentState = GAME_STATE.LEVELSELECTION;	
			PopUpManager.SharedInstance.resetValue();
		}
	}

	/// <summary>
	/// Only records the load request and enters LOADING; the scene itself is loaded later by
	/// sceneDownload from Update. Sound is paused here and resumed just before the load.
	/// </summary>
	public IEnumerator LoadInGame(string level, float repeatTime, bool IsGamePopShow)
	{
		MySound.SharedInstance.PauseSound();
		download = 0.0f;
		isGamePopUP = IsGamePopShow;
		isLoading = true;
		currentLevelName = level;
		loadRanMass = UnityEngine.Random.Range (0, 9);
		GameStates.SetCurrent_State_TO(GAME_STATE.LOADING);
		iscallonce = false;
		yield return new WaitForSeconds(0);
	}
	

	/// <summary>
	/// Loading is polled every frame rather than run inside the coroutine.
	/// </summary>
	void Update () {
		
		if (isLoading) {
			sceneDownload();
		}
	}
	
	void sceneDownload(){
		// Progress grows by 0.01 per frame, so the load starts after about 100 frames. Float
		// accumulation can make that 101 frames.
		if (download < 1.0f){
			download += 0.01f;
		}else {
			isGamePause = false;
			if(!iscallonce){
				MySound.SharedInstance.ResumeSound();
				Application.LoadLevel(currentLevelName);
				iscallonce = true;
			}
			
			// This is checked every frame after the load call, and on a later frame the names
			// match. Only then is the saved state entered and polling stopped.
			if (Application.loadedLevelName == currentLevelName) {
				GameStates.SetCurrent_State_TO(currentState);
				isLoading = false;
			}
			if(isGamePopUP){
				// The check repeats on every frame until isLoading is cleared, but isGamePopUp
				// makes it act once. It is skipped while the robbery tutorial is still unseen,
				// because the overlay opens the popup itself.
				if(!PopUpManager.SharedInstance.isGamePopUp  && PlayerPrefs.GetInt("tutorialRobbery")!=0){
					LeanTweenManager.SharedInstance.setCurrentTween(LEANTWEEN_STATES.GAME_POPUP);
					PopUpManager.SharedInstance.isGamePopUp = true;
				}
			}
		}
	}

	public void Loading(){		
		isGamePause = true;
		// timeScale is reset every frame so the pause menu's near-zero value does not carry over
		// into the loading screen.
		Time.timeScale = 1;
		gui.DrawTexture(0, 0,960,640, IMAGE_TYPE.TEX_BACKGROUND);
		gui.DrawTexture(255, 360, 447, 132, IMAGE_TYPE.TEX_LOADING);
		// The group's width is 430 times the progress value, so the bar fills from 0 to the full
		// 430 pixels.
		gui.BeginGroup(263, 462, 430*download, 21);
		gui.DrawTexture(0, 0, 430, 21, IMAGE_TYPE.TEX_STRIP);
		gui.EndGroup();
		if(loadLevelNum!=-1){
		gui.Label(235, 345, 500, 500, loadingMassage[loadRanMass], 24, 2, Color.white, TextAnchor.MiddleCenter);
		}
	}
	
	public void LevelSelection(){
		// Re-enables the UI camera and background if they were switched off, for example after
		// returning from gameplay.
		if(!SharedInstance.myBackGround.activeInHierarchy){
			SharedInstance.myUICamera.GetComponent<Camera>().enabled = true;
			SharedInstance.myBackGround.SetActive(true);
		}
		
		ButtonClick();
		
	}
	
	public void LevelSurvival(){
		if(!SharedInstance.myBackGround.activeInHierarchy){
			SharedInstance.myUICamera.GetComponent<Camera>().enabled = true;
			SharedInstance.myBackGround.SetActive(true);
		}
		ButtonClick();	
	}
	
	/// <summary>
	/// Input is ignored while paused or during a cutscene. A tap casts a ray from the UI camera,
	/// and the hit collider's tag selects the button.
	/// </summary>
	void ButtonClick(){
		
		if (!isGamePause && !SharedInstance.isCutScenePlaying) {
		
			if (Input.GetMouseButtonDown(0)) {
				RaycastHit hit;
				Ray ray = UIButtonManager.SharedInstance.UICamera.ScreenPointToRay(Input.mousePosition);
			
				if (Physics.Raycast(ray, out hit)) {
					btnNameObj = hit.collider.gameObject;
					GetCurrentUIButton(hit.collider.gameObject.tag);	
				}
			}
		 	
			if (gui.isBackKeyPressed) {
				gui.isBackKeyPressed = false;
				// On the main menu the back key repositions board 5 and goes to the EXIT
				// confirmation; from any other menu state it returns to the main menu.
				if(GameStates.currentState==GAME_STATE.MAINMENU){
					UIButtonManager.SharedInstance.currentBoard[5].transform.localPosition = new Vector3(4.078739f,0,-6.021553f);
					UICameraController.SharedInstance.setCurrentStateTo(UICAMERA_STATES.MAINMENU_TO_SCREEN);
					GameStates.SetCurrent_State_TO(GAME_STATE.EXIT);
				}else{
					GameStates.SetCurrent_State_TO(GAME_STATE.MAINMENU);
					UICameraController.SharedInstance.setCurrentStateTo(UICAMERA_STATES.SCREEN_TO_MAINMENU);
				}
				
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
			}
		}
	}
	
	/// <summary>
	/// Dispatches on the button tag. Most cases play a click and an animation clip named after the
	/// tag, so the hit object's Animation component needs a clip with that name. Tags not listed do
	/// nothing.
	/// </summary>
	public void GetCurrentUIButton (string btnName)
	{
	
		switch (btnName) 
		{
		case "BTN_BACK":
			btnNameObj.GetComponent<Animation>().Play(btnName);
			MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
			break;
			
		case "BTN_HELP_LEFT":
			MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
			btnNameObj.GetComponent<Animation>().Play(btnName);
			break;
			
		case "BTN_HELP_RIGHT":
			MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
			btnNameObj.GetComponent<Animation>().Play(btnName);
			break;
			
			
		case "BTN_STORE_BACK":
			MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
			btnNameObj.GetComponent<Animation>().Play(btnName);
			break;
		case "BTN_STORE_RIGHT":
			MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
			btnNameObj.GetComponent<Animation>().Play(btnName);
			break;
		case "BTN_STORE_LEFT":
			MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
			btnNameObj.GetComponent<Animation>().Play(btnName);
			break;
			
			
		case "BTN_STORE_BIKES":
			MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
			btnNameObj.GetComponent<Animation>().Play(btnName);
			break;
		case "BTN_STORE_BONUS":
			MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
			btnNameObj.GetComponent<Animation>().Play(btnName);
			break;
		case "BTN_STORE_MORECOINS":
			MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
			btnNameObj.GetComponent<Animation>().Play(btnName);
			break;
			
			
		case "BTN_DG_ENG":
			// These cases only open fixed external pages in the browser.
			Application.OpenURL("http://termsofuse.example/english/");
			break;
		case "BTN_DG_DMCA":
			Application.OpenURL("http://termsofuse.example/dmca-notices/");
			break;
		case "BTN_DG_GTU":
			Application.OpenURL("http://www.publisher.example/supplemental-gtou.html");
			break;
		case "BTN_DG_PRI":
			Application.OpenURL("http://www.publisher.example/privacy.html");
			break;
		
		
		case "TEX_LEVEL_1":
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				MySound.StopSound(SOUND_CLIP.BG, PlayBGSound.SharedInstance.myBGSound);
				StartCoroutine (LoadInGame("Level1", 0.1f, true));
				// currentState is the state entered after loading, not the current one. The
				// Loading handler keeps the screen on LOADING until then.
				currentState =  GAME_STATE.INGAMEROBERY;
				loadLevelNum = 0;
				VenisoIntegration.SharedInstance.hideTheBanner();
				break; 
		case "TEX_LEVEL_2":
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				MySound.StopSound(SOUND_CLIP.BG, PlayBGSound.SharedInstance.myBGSound);
				StartCoroutine (LoadInGame("Level2", 0.1f , true));
				currentState =  GAME_STATE.INGAMEROBERY;
				loadLevelNum = 1;
			VenisoIntegration.SharedInstance.hideTheBanner();
				break; 
		case "TEX_LEVEL_3":
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				MySound.StopSound(SOUND_CLIP.BG, PlayBGSound.SharedInstance.myBGSound);
				StartCoroutine (LoadInGame("Level3", 0.1f , true));
				currentState =  GAME_STATE.INGAMEROBERY;
				loadLevelNum = 2;
			VenisoIntegration.SharedInstance.hideTheBanner();
				break; 
		case "TEX_LEVEL_4":
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				MySound.StopSound(SOUND_CLIP.BG, PlayBGSound.SharedInstance.myBGSound);
				StartCoroutine (LoadInGame("FIGHT4", 0.1f , true));
				currentState =  GAME_STATE.INGAMEFIGHT;
				loadLevelNum = 3;
			VenisoIntegration.SharedInstance.hideTheBanner();
				break; 
		case "TEX_LEVEL_5":
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				MySound.StopSound(SOUND_CLIP.BG, PlayBGSound.SharedInstance.myBGSound);
				StartCoroutine (LoadInGame("FIGHT5", 0.1f , true));
				currentState =  GAME_STATE.INGAMEFIGHT;
				loadLevelNum = 4;
			VenisoIntegration.SharedInstance.hideTheBanner();
				break; 
		
		case "BTN_CHASE_SURVIVAL":
					MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
					MySound.StopSound(SOUND_CLIP.BG, PlayBGSound.SharedInstance.myBGSound);
					StartCoroutine (LoadInGame("BIKE_ENDLESS", 0.1f , false));
					currentState =  GAME_STATE.INGAME;
					// The survival modes use -1 to hide the loading tip, and they pass false so no
					// game popup follows the load.
					loadLevelNum = -1;
			VenisoIntegration.SharedInstance.hideTheBanner();
				break; 
		case "BTN_FIGHT_SURVIVAL":
					MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
					MySound.StopSound(SOUND_CLIP.BG, PlayBGSound.SharedInstance.myBGSound);
					StartCoroutine (LoadInGame("FIGHT_ENDLESS", 0.1f , false));
					currentState =  GAME_STATE.INGAMEFIGHT;
					loadLevelNum = -1;
			VenisoIntegration.SharedInstance.hideTheBanner();
				break; 
		
		case "BTN_EXIT_YES":
			MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
			btnNameObj.GetComponent<Animation>().Play(btnName);
			PostURL.SharedInstance.TrackSession();
			break;
		case "BTN_EXIT_NO":
			MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
			btnNameObj.GetComponent<Animation>().Play(btnName);
			break;
		
		case "BTN_BONUS_RIGHT":
			MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
			btnNameObj.GetComponent<Animation>().Play(btnName);	
			break;
		case "BTN_BONUS_LEFT":
			MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
			btnNameObj.GetComponent<Animation>().Play(btnName);	
			break;
		
		case "01_BTN_STORE_UPDATE":	
			// Each upgrade button reacts only while its stored level is below its cap (an array
			// length, 3, or 2). The bike upgrades also need isBikeActive to be 1.
			if(PlayerPrefs.GetInt("upgradeCycle_nitroSpeed")<UIBikeUpgradeController.SharedInstance.CycleNitrous.Length){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				btnNameObj.GetComponent<Animation>().Play(btnName);
			}
			break;	
		case "02_BTN_STORE_UPDATE":
			if(PlayerPrefs.GetInt("upgradeCycle_maxBikeSpeed")<3){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				btnNameObj.GetComponent<Animation>().Play(btnName);
			}
			break;	
		case "03_BTN_STORE_UPDATE":
			if(PlayerPrefs.GetInt("upgradeCycle_accelerationValue")<UIBikeUpgradeController.SharedInstance.CycleAcceleration.Length){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				btnNameObj.GetComponent<Animation>().Play(btnName);	
			}
			break;	
		case "04_BTN_STORE_UPDATE":
			if(PlayerPrefs.GetInt("upgradeCycle_maxHealth")<2){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				btnNameObj.GetComponent<Animation>().Play(btnName);
			}
			break;	
		case "05_BTN_STORE_BUY":
			if(PlayerPrefs.GetInt("isBikeActive")!=1){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				btnNameObj.GetComponent<Animation>().Play(btnName);	
			}
			break;	
			
		case "06_BTN_STORE_UPDATE":
			if(PlayerPrefs.GetInt("isBikeActive")==1 && PlayerPrefs.GetInt("upgradeBike_nitroSpeed")<UIBikeUpgradeController.SharedInstance.BikeNitrous.Length){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				btnNameObj.GetComponent<Animation>().Play(btnName);
			}
			break;	
		case "07_BTN_STORE_UPDATE":
			if(PlayerPrefs.GetInt("isBikeActive")==1 && PlayerPrefs.GetInt("upgradeBike_maxBikeSpeed")<3){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				btnNameObj.GetComponent<Animation>().Play(btnName);
			}
			break;	
		case "08_BTN_STORE_UPDATE":
			if(PlayerPrefs.GetInt("isBikeActive")==1 && PlayerPrefs.GetInt("upgradeBike_accelerationValue")<UIBikeUpgradeController.SharedInstance.BikeAcceleration.Length){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				btnNameObj.GetComponent<Animation>().Play(btnName);	
			}
			break;	
		case "09_BTN_STORE_UPDATE":
			if(PlayerPrefs.GetInt("isBikeActive")==1 && PlayerPrefs.GetInt("upgradeBike_maxHealth")<2){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				btnNameObj.GetComponent<Animation>().Play(btnName);
			}
			break;	
			
		case "TEX_BUY_2000":
			MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
			btnNameObj.GetComponent<Animation>().Play(btnName);
			break;
		case "TEX_BUY_4500":
			MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
			btnNameObj.GetComponent<Animation>().Play(btnName);
			break;
		case "TEX_BUY_10000":
			MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
			btnNameObj.GetComponent<Animation>().Play(btnName);
			break;

			
		case "01_BTN_STORE_BONUS_BUY":
			// The bonus buttons react only while the stored count is below 1, that is, before the
			// bonus is owned.
			if(PlayerPrefs.GetInt("isBikeActive")==1 && PlayerPrefs.GetInt("autoRepair")<1){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				btnNameObj.GetComponent<Animation>().Play(btnName);
			}
			break;
		case "02_BTN_STORE_BONUS_BUY":
			if(PlayerPrefs.GetInt("obstacles")<1){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				btnNameObj.GetComponent<Animation>().Play(btnName);
			}
			break;
			
		case "03_BTN_STORE_BONUS_BUY":
			if(PlayerPrefs.GetInt("pushTime")<1){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				btnNameObj.GetComponent<Animation>().Play(btnName);
			}
			break;
			
			
		case "04_BTN_STORE_BONUS_BUY":
			if(PlayerPrefs.GetInt("starAchive")<1){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				btnNameObj.GetComponent<Animation>().Play(btnName);
			}
			break;
			
		case "05_BTN_STORE_BONUS_BUY":
			if(PlayerPrefs.GetInt("robbing")<1){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				btnNameObj.GetComponent<Animation>().Play(btnName);		
			}
			break;

		case "06_BTN_STORE_BONUS_BUY":
			if(PlayerPrefs.GetInt("robberyTime")<1){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				btnNameObj.GetComponent<Animation>().Play(btnName);		
			}
			break;
			
		case "07_BTN_STORE_BONUS_BUY":
			if(PlayerPrefs.GetInt("boostNitro")<1){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				btnNameObj.GetComponent<Animation>().Play(btnName);		
			}
			break;			
		
		case "08_BTN_STORE_BONUS_BUY":
			if(PlayerPrefs.GetInt("upgradeFight_healthPack")<1){
				MySound.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK,myTransform);
				btnNameObj.GetComponent<Animation>().Play(btnName);		
			}
			break;	
		}	
	}
	
	/// <summary>
	/// Activates the shuffle card object if it is inactive; calling it again has no further effect.
	/// </summary>
	public void ShuffleGame(){
		if(!ShuffleCard.activeInHierarchy){
			ShuffleCard.SetActive(true);
		}
	}
	
	/// <summary>
	/// Matches the parameterless void signature of every handler registered in RegisterGameStates.
	/// </summary>
	public delegate void CurrentState();
	
	#endregion
}
