/*
 * Plays the robbery levels through the HUD's left, right and action buttons. It covers walking,
 * keys, the locked exit, tables, password note, switch camera, doors, computer, clock, pause and
 * star scoring. Level enters a level from the menu and closes the game popup unless the tutorial
 * is wanted; PastGuard walks level 1's character past its guard. Positions and flags are read from
 * the character's shared instance and InGameController. Some tests set controller fields directly
 * to reach states the arrows cannot reach in time.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Checks;

/// <summary>The robbery levels played through the example with the HUD's screen buttons.</summary>
public class RobberyTests
{
	/// <summary>
	/// Screen points of the left arrow, right arrow and action button. Each ends in a space so that
	/// a hold duration or "wait" can follow directly in a Steps script.
	/// </summary>
	const string Left = "69 579 ", Right = "178 579 ", Action = "889 579 ";
	static Salman S { get { return Salman.SharedInstance; } }
	static InGameController C { get { return InGameController.SharedInstance; } }
	/// <summary>
	/// The walking character's world x, used to measure how far a hold carries it.
	/// </summary>
	static float X { get { return S.transform.position.x; } }

	// Into LevelN with the menu's level button; unless the tutorial is to show, it counts as seen
	// and the game popup is closed with Alright.
	static void Level(int n, bool tutorial = false)
	{
		Steps.Start();
		Steps.Run("wait 10");
		if (!tutorial)
			PlayerPrefs.SetInt("tutorialRobbery", 1);
		// Buttons sit 120 apart at y 80, so level 1 is tapped at x 120 and level 3 at 360. The 3 s
		// wait covers the loading screen.
		Steps.Run("tap " + 120 * n + " 80 wait 3");
		if (!tutorial)
			Steps.Run("tap 480 455");
	}

	// Level 1's guard stands at x 15: walk to it and knock it out.
	static void PastGuard()
	{
		// The 5 s hold walks into the guard near x 14, where the walk stops. The action then
		// punches it, and the 1 s wait lets the punch end.
		Steps.Run("hold " + Right + "5");
		Steps.Run("tap " + Action + "wait 1");
	}

	[Fact]
	public void TutorialThenGamePopupThenControls()
	{
		Level(1, true);
		Assert.True(Drew("TEX_HELP_ROBERY"));
		Steps.Run("tap 480 320 wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialRobbery"));
		Assert.True(Drew("BTN_ALRIGHT_NORMAL"));
		Assert.False(Drew("BTN_ARROW_LEFT_NORMAL"));
		Steps.Run("tap 480 455 wait 0.1");
		Assert.False(PopUpManager.SharedInstance.isGamePopUp);
		Assert.True(Drew("BTN_ARROW_LEFT_NORMAL") && Drew("BTN_ARROW_RIGHT_NORMAL") && Drew("BTN_ACTION_BUTTON_NORMAL"));
		Assert.Equal(GAME_STATE.INGAMEROBERY, GameStates.currentState);
		NoException();
	}

	[Fact]
	public void ArrowsWalkStopAtGuardAndExitReleaseStands()
	{
		Level(1);
		// Input's y counts from the bottom of a 640-high screen, so the right arrow's 579 from the
		// top becomes 61.
		Input.mousePosition = new Vector3(178, 640 - 579, 0);
		Input.SetMouseButton(true);
		Engine.Run(1);
		Assert.Equal(SALMAN_STATES.SNEAKWALK, S.currentState);
		Input.SetMouseButton(false);
		// A single frame after release is enough for the character to stand idle.
		Engine.Frame();
		Assert.Equal(SALMAN_STATES.STANDINGIDLE, S.currentState);
		Assert.InRange(X, 2.9f, 3.1f);
		Steps.Run("hold " + Left + "0.5");
		// Half a second left takes x from about 3 to about 1.5, roughly 3 units a second.
		Assert.InRange(X, 1.4f, 1.6f);
		Steps.Run("hold " + Right + "5");
		Assert.True(S.isEnemyColliding);
		Assert.InRange(X, 13.8f, 14.3f);
		Steps.Run("tap " + Action);
		Assert.Equal(SALMAN_STATES.PUNCH, S.currentState);
		Steps.Run("wait 1");
		Assert.False(S.isEnemyColliding);
		// The locked exit stops the walk near x 23. Further holds leave x exactly unchanged, and
		// stepping left clears the lock flag.
		Steps.Run("hold " + Right + "5");
		float stop = X;
		Assert.True(C.isDoorKeyLock2);
		Assert.Equal(SALMAN_STATES.STANDINGIDLE, S.currentState);
		Assert.InRange(stop, 22.8f, 23.3f);
		Steps.Run("hold " + Right + "1");
		Assert.Equal(stop, X);
		Steps.Run("hold " + Left + "0.5");
		Assert.False(C.isDoorKeyLock2);
		NoException();
	}

	[Fact]
	public void HoldingActionAtTableRobsItOnce()
	{
		Level(1);
		Steps.Run("hold " + Right + "2");
		Assert.Equal(1, S.currentTableNo);
		// A first 1 s hold pays nothing. After a further 1.1 s hold the table pays 500 once, and
		// table 1's flag at index 0 is set.
		Steps.Run("hold " + Action + "1");
		Assert.Equal(0, C.moneyEarned);
		Steps.Run("hold " + Action + "1.1");
		Assert.Equal(500, C.moneyEarned);
		Assert.True(S.TablesMoneyEarnedOrNot[0]);
		// After one table the cash bar's size is 151 / 4 = 37.75.
		Assert.Equal(151f / 4, C.moneyfillupbarsize, 3);
		Assert.True(Drew("500$"));
		Assert.Contains(Engine.Drawn, d => d.Text == "TEXT_CASHCOLLECTBAR");
		// A further 2.5 s on the robbed table adds nothing.
		Steps.Run("hold " + Action + "2.5");
		Assert.Equal(500, C.moneyEarned);
		NoException();
	}

	[Fact]
	public void Level3Tables16And17RobWhileSearchingOnly()
	{
		Level(3);
		// The door is at x 33; tables 16 and 17 stand upstairs at x 12 and 9.
		Steps.Run("hold " + Right + "11");
		Steps.Run("tap " + Action + "wait 1.5");
		Steps.Run("hold " + Left + "7");
		Assert.Equal(16, S.currentTableNo);
		// Table 16 pays 500 while isSearching is set.
		Steps.Run("hold " + Action + "2.2");
		Assert.True(C.isSearching);
		Assert.Equal(500, C.moneyEarned);
		// Once the search key counts as got, table 17 pays nothing. Its flag at index 16 stays
		// false, and the total holds at 500.
		C.isSearchingKeyGot = true;
		Steps.Run("hold " + Left + "1");
		Assert.Equal(17, S.currentTableNo);
		Steps.Run("hold " + Action + "2.2");
		Assert.False(S.TablesMoneyEarnedOrNot[16]);
		Assert.Equal(500, C.moneyEarned);
		NoException();
	}

	[Fact]
	public void KeysCollectedThenExitOpensAndClearsLevel()
	{
		Level(1);
		// Key 1 lies within a 1 s walk. Picking it up hides its object, and the HUD key icon shows
		// until the exit opens.
		Steps.Run("hold " + Right + "1");
		Steps.Run("tap " + Action + "wait 0.1");
		Assert.True(DoorKey1.SharedInstance.isKeyCollected);
		Assert.False(DoorKey1.SharedInstance.gameObject.activeSelf);
		Assert.True(Drew("TEX_KEY"));
		PastGuard();
		Steps.Run("hold " + Right + "2.3");
		Steps.Run("tap " + Action + "wait 0.1");
		Assert.True(DoorKey2.SharedInstance.isKeyCollected);
		Steps.Run("hold " + Right + "2");
		Steps.Run("tap " + Action + "wait 0.1");
		// Opening the exit with both keys hides the lock and clears the level with 2 stars. Only
		// the left and center star textures are drawn.
		Assert.False(KeyLock2.SharedInstance.gameObject.activeSelf);
		Assert.True(PopUpManager.SharedInstance.isLevelClear);
		Assert.Equal(LEANTWEEN_STATES.LEVELCLEARED_POPUP, LeanTweenManager.SharedInstance.currentTween);
		Assert.Equal(2, GameManager.SharedInstance.noOfStars);
		Assert.False(Drew("TEX_KEY"));
		Assert.True(Drew("TEX_CLEAR") && Drew("TEX_STAR_LEFT") && Drew("TEX_STAR_CENTER"));
		Assert.False(Drew("TEX_STAR_RIGHT"));
		// The popup button at this point leaves to the menu's level selection, and the level-clear
		// flag is reset.
		Steps.Run("tap 615 505 wait 3");
		Assert.Equal("MAIN_MENU", Application.loadedLevelName);
		Assert.Equal(GAME_STATE.LEVELSELECTION, GameStates.currentState);
		Assert.False(PopUpManager.SharedInstance.isLevelClear);
		NoException();
	}

	[Fact]
	public void PasswordDoorShowsNoteWithOneKeypadPasswordTapClosesNextLevelStartsWithout()
	{
		Level(1);
		PastGuard();
		Steps.Run("hold " + Right + "1.3");
		Assert.True(C.isLetterPad);
		Steps.Run("tap " + Action + "wait 0.1");
		// The password is four characters, each from A to C or a digit.
		string password = PasswordController.passwordGenrator;
		Assert.Matches("^[A-C0-9]{4}$", password);
		Assert.True(Drew("TEX_LETTERPAD") && Drew(password));
		Steps.Run("tap 480 300 wait 0.1");
		Assert.False(LetterPopup.SharedInstance.isPopupShow);
		Assert.False(Drew("TEX_LETTERPAD"));
		// Walking off and back reopens the same note with the same password. Loading Level2
		// empties the password.
		Steps.Run("hold " + Left + "1 hold " + Right + "1 tap " + Action + "wait 0.1");
		Assert.True(Drew("TEX_LETTERPAD"));
		Assert.Equal(password, PasswordController.passwordGenrator);
		Steps.Run("load Level2 wait 2");
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.Equal(string.Empty, PasswordController.passwordGenrator);
		NoException();
	}

	[Fact]
	public void SwitchPansCameraToExitAndBackWithControlsLocked()
	{
		Level(1);
		Steps.Run("hold " + Left + "2");
		// A 2 s left walk reaches the switch. Using it pans the camera past x 5, and the arrows
		// are ignored while the pan runs.
		Assert.True(C.isButtonSwitch);
		Steps.Run("tap " + Action + "wait 2");
		Transform cam = Camera.main.transform;
		Assert.True(C.isObjectiveCameraPanning);
		Assert.True(cam.position.x > 5);
		float x = X;
		Steps.Run("hold " + Right + "1");
		Assert.Equal(x, X);
		Steps.Run("wait 6");
		Assert.False(C.isObjectiveCameraPanning);
		// After the pan the camera's x matches the character's again to 3 decimals.
		Assert.Equal(X, cam.position.x, 3);
		NoException();
	}

	[Fact]
	public void DoorTakesSalmanUpAndDown()
	{
		Level(1);
		Steps.Run("hold " + Right + "4");
		// A 4 s walk reaches the door. While entering, the single-press flag holds the action.
		Steps.Run("tap " + Action + "wait 0.3");
		Assert.True(C.pressBtnOnce);
		Assert.Equal(SALMAN_STATES.ENTERINGDOOR, S.currentState);
		Steps.Run("wait 1");
		// After 1 s the character is up at y 5 and both press flags are clear. Another action with
		// 1.3 s brings it back to y 1.
		Assert.Equal(5, S.transform.position.y, 3);
		Assert.False(C.pressBtnOnce || C.actionforUpordownPressed);
		Steps.Run("tap " + Action + "wait 1.3");
		Assert.Equal(1, S.transform.position.y, 3);
		NoException();
	}

	[Fact]
	public void ComputerSwitchesSecurityCameraOffOnceAccessIsGranted()
	{
		Level(1);
		Steps.Run("hold " + Left + "1");
		Assert.True(C.isComputerPassword);
		GameObject securityCamera = HackingCamera.SharedInstance.securityCamera;
		Steps.Run("tap " + Action);
		// Without access the action leaves the security camera on.
		Assert.True(securityCamera.activeSelf);
		// The keypad that grants access is not in the game's code.
		C.isComputerPasswordAccessGranted = true;
		Steps.Run("tap " + Action);
		Assert.False(securityCamera.activeSelf);
	}

	[Fact]
	public void ClockBlinksRedInLast30SecondsAndFailsAtZero()
	{
		Level(1);
		// The clock is set to 0:32. In 2.5 s two whole seconds pass, so it shows 00:30 and starts
		// blinking.
		C.minutes = 0;
		C.seconds = 32;
		Steps.Run("wait 2.5");
		Assert.Equal("00:30", C.timeText);
		Assert.True(GameManager.SharedInstance.isBlinking);
		bool red = false;
		// About one second of frames is scanned, because the time label is red only on some
		// frames.
		for (int i = 0; i < 60; i++)
		{
			Engine.Frame();
			red |= Engine.Drawn.Any(d => d.Kind == "label" && d.Text == C.timeText && d.Color.Equals(Color.red));
		}
		Assert.True(red);
		// 30 s more reaches 00:00, which fails the level with no star drawn.
		Steps.Run("wait 30");
		Assert.Equal("00:00", C.timeText);
		Assert.True(PopUpManager.SharedInstance.isLevelFailed);
		Assert.Equal(LEANTWEEN_STATES.LEVELFAILD_POPUP, LeanTweenManager.SharedInstance.currentTween);
		Assert.True(Drew("TEX_FAILED_ROBBERY") && !Drew("TEX_STAR_LEFT"));
		// Back on the popup does what its Menu button does.
		Steps.Run("back wait 3");
		Assert.Equal("MAIN_MENU", Application.loadedLevelName);
		Assert.Equal(GAME_STATE.LEVELSELECTION, GameStates.currentState);
		NoException();
	}

	[Fact]
	public void PauseStopsClockResumeReturnsReplayReshowsPopup()
	{
		Level(1);
		Steps.Run("tap 816 30");
		Assert.Equal(GAME_STATE.PAUSEMENU, GameStates.currentState);
		string time = C.timeText;
		// The clock text stays fixed while paused. Resume restores time scale 1.
		Steps.Run("wait 3");
		Assert.Equal(time, C.timeText);
		Steps.Run("tap 480 276 wait 0.1");
		Assert.Equal(GAME_STATE.INGAMEROBERY, GameStates.currentState);
		Assert.Equal(1, Time.timeScale);
		// Replay brings the level back with its game popup.
		Steps.Run("tap 816 30 tap 480 351 wait 2.5");
		Assert.Equal(GAME_STATE.INGAMEROBERY, GameStates.currentState);
		Assert.True(PopUpManager.SharedInstance.isGamePopUp);
		NoException();
	}

	[Theory]
	[InlineData(true, 0, 3)]
	[InlineData(true, 1, 2)]
	[InlineData(false, 2, 1)]
	public void StarsLoseOneForMoneyLeftAndOneForAlarm(bool allRobbed, int alarms, int stars)
	{
		Level(2);
		C.moneyEarned = 1200;
		C.redAlarmCount = alarms;
		// Only table index 0 is left unrobbed when allRobbed is false.
		for (int i = 0; i < S.TablesMoneyEarnedOrNot.Length; i++)
			S.TablesMoneyEarnedOrNot[i] = allRobbed || i > 0;
		// Completion saves the money under the level's key and stops the clock.
		C.checkAfterCompletion();
		Assert.Equal(stars, GameManager.SharedInstance.noOfStars);
		Assert.Equal(1200, PlayerPrefs.GetInt("moneyrobbedlevel2"));
		string time = C.timeText;
		Steps.Run("wait 2");
		Assert.Equal(time, C.timeText);
	}

	[Fact]
	public void ClockWaitsForGamePopupAndCarriesMinutes()
	{
		Level(1, true);
		// The clock stays at 03:00 while the tutorial and game popups are shown.
		Steps.Run("wait 2 tap 480 320 wait 2");
		Assert.Equal("03:00", C.timeText);
		// Just over a second after Alright, the minute carries down to 02:59.
		Steps.Run("tap 480 455 wait 1.05");
		Assert.Equal("02:59", C.timeText);
	}
}
