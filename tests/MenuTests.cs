/*
 * Drives the game from launch through the main menu. It covers the splash sequence and the
 * defaults written on first run, each level button's loading screen, the back-key exit board and
 * the legal and store buttons. It also covers the pause menu's Replay and Menu and the reload of
 * the menu scene. Steps scripts supply the taps, waits and back presses. The outcome is read from
 * GameStates, the loaded level name, PlayerPrefs, the drawn GUI list and the engine log.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Checks;

/// <summary>The start, the 3D menu, the loading screen, the back key and the pause menu, played through the example.</summary>
public class MenuTests
{
	/// <summary>
	/// Finds the object tagged tag and asks whether its Animation plays a clip of the same name; an
	/// untagged scene makes the lookup return null.
	/// </summary>
	static bool Playing(string tag) { return GameObject.FindGameObjectWithTag(tag).GetComponent<Animation>().IsPlaying(tag); }
	static AudioSource BG() { return PlayBGSound.SharedInstance.myBGSound.GetComponent<AudioSource>(); }

	static void AtMenu()
	{
		Steps.Start();
		// The first run reaches MAINMENU 9.5 s after start (0.5 + 3 + 6), so 10 s lands on the
		// menu.
		Steps.Run("wait 10");
	}

	[Fact]
	public void StartsWithSplashesThenMenuAndFirstRunPrefs()
	{
		string[] bonus = { "autoRepair", "obstacles", "pushTime", "starAchive", "robbing", "robberyTime", "boostNitro" };
		Steps.Start();
		// Set before the first run, which writes its defaults over them.
		foreach (string key in bonus)
			PlayerPrefs.SetInt(key, 1);
		Steps.Run("wait 0.5");
		Assert.True(Drew("TEX_INGAME_SPLASH"));
		Steps.Run("wait 3");
		Assert.True(Drew("TEX_DALTEBEX"));
		Assert.Equal(GAME_STATE.NIF_SCREEN, GameStates.currentState);
		Steps.Run("wait 6");
		Assert.Equal(GAME_STATE.MAINMENU, GameStates.currentState);
		Assert.Equal(1, PlayerPrefs.GetInt("levelUnlock"));
		Assert.Equal(3, PlayerPrefs.GetInt("upgradeBike_nitroSpeed"));
		// Every bonus key set to 1 before the first run reads 0 afterwards.
		Assert.All(bonus, key => Assert.Equal(0, PlayerPrefs.GetInt(key)));
		Assert.True(BG().isPlaying);
		NoException();
	}

	[Theory]
	[InlineData("120 80", "Level1", GAME_STATE.INGAMEROBERY, true)]
	[InlineData("480 80", "FIGHT4", GAME_STATE.INGAMEFIGHT, true)]
	[InlineData("720 80", "BIKE_ENDLESS", GAME_STATE.INGAME, false)]
	[InlineData("840 80", "FIGHT_ENDLESS", GAME_STATE.INGAMEFIGHT, false)]
	public void LevelButtonLoadsThroughLoadingScreen(string point, string scene, GAME_STATE state, bool tip)
	{
		AtMenu();
		Steps.Run("tap " + point + " wait 0.3");
		Assert.Equal(GAME_STATE.LOADING, GameStates.currentState);
		Assert.True(Drew("TEX_BACKGROUND") && Drew("TEX_LOADING"));
		// The strip's width is sampled here and must be wider 0.5 s later, so the bar grows while
		// the level loads.
		float strip = Engine.Drawn.Single(d => d.Text == "TEX_STRIP").Rect.width;
		Assert.Equal(tip, Engine.Drawn.Any(d => d.Kind == "label" && GameManager.SharedInstance.loadingMassage.Contains(d.Text)));
		Assert.False(BG().isPlaying);
		Assert.Contains("Veniso hideTheBanner", Engine.Log);
		Steps.Run("wait 0.5");
		Assert.True(Engine.Drawn.Single(d => d.Text == "TEX_STRIP").Rect.width > strip);
		Steps.Run("wait 1.5");
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(state, GameStates.currentState);
	}

	[Fact]
	public void BackKeyOpensExitBoardAndReturns()
	{
		AtMenu();
		Steps.Run("back wait 1");
		Assert.Equal(GAME_STATE.EXIT, GameStates.currentState);
		Assert.Equal(new Vector3(4.078739f, 0, -6.021553f), UIButtonManager.SharedInstance.currentBoard[5].transform.localPosition);
		// The exit board's No button animates, then its Yes button. Yes logs a session post.
		Steps.Run("tap 580 400");
		Assert.True(Playing("BTN_EXIT_NO"));
		Steps.Run("tap 380 400");
		Assert.True(Playing("BTN_EXIT_YES"));
		Assert.Contains("PostURL TrackSession", Engine.Log);
		Steps.Run("back wait 1");
		Assert.Equal(GAME_STATE.MAINMENU, GameStates.currentState);
	}

	[Fact]
	public void LegalButtonsOpenTheirAddresses()
	{
		AtMenu();
		Steps.Run("tap 480 176 tap 600 176 tap 720 176 tap 840 176");
		Assert.Equal(new[] {
			"OpenURL http://termsofuse.example/english/", "OpenURL http://termsofuse.example/dmca-notices/",
			"OpenURL http://www.publisher.example/supplemental-gtou.html", "OpenURL http://www.publisher.example/privacy.html" },
			Engine.Log.Where(l => l.StartsWith("OpenURL")));
	}

	[Fact]
	public void StoreButtonPlaysOnlyBelowItsCap()
	{
		AtMenu();
		// With the upgrade pref at 2, the button neither animates nor gets an AudioSource on
		// GameManager. At 1 it does both.
		Steps.Run("pref upgradeCycle_nitroSpeed 2 tap 240 368");
		Assert.False(Playing("01_BTN_STORE_UPDATE"));
		Assert.Null(GameManager.SharedInstance.GetComponent<AudioSource>());
		Steps.Run("pref upgradeCycle_nitroSpeed 1 tap 240 368");
		Assert.True(Playing("01_BTN_STORE_UPDATE"));
		Assert.True(GameManager.SharedInstance.GetComponent<AudioSource>().isPlaying);
		// The bike upgrades need the motorbike bought.
		Steps.Run("tap 840 368");
		Assert.False(Playing("06_BTN_STORE_UPDATE"));
		Steps.Run("pref isBikeActive 1 tap 840 368");
		Assert.True(Playing("06_BTN_STORE_UPDATE"));
	}

	[Fact]
	public void StoreShowsTotalCoins()
	{
		AtMenu();
		GameManager.SharedInstance.totalGameCoins = 350;
		GameStates.SetCurrent_State_TO(GAME_STATE.STORE);
		// The label takes a frame or more to refresh after the state change.
		Steps.Run("wait 0.1");
		Assert.Equal("350", UIBikeUpgradeController.SharedInstance.TotalCoin.text);
	}

	// Pause and Resume are each level's own test; here the back key pauses, Replay reloads and Menu leaves.
	[Fact]
	public void PauseReplayAndMenu()
	{
		AtMenu();
		// The tap loads BIKE_ENDLESS. After 2.5 s the back key pauses it, and time scale drops
		// below 0.001.
		Steps.Run("tap 720 80 wait 2.5 back wait 0.1");
		Assert.Equal(GAME_STATE.PAUSEMENU, GameStates.currentState);
		Assert.True(Drew("TEX_PAUSE_SCREEN"));
		Assert.True(Time.timeScale < 0.001f);
		// Replay goes back through MAIN_MENU in LOADING before the same level returns in INGAME.
		Steps.Run("tap 480 351");
		Assert.Equal("MAIN_MENU", Application.loadedLevelName);
		Assert.Equal(GAME_STATE.LOADING, GameStates.currentState);
		Steps.Run("wait 2");
		Assert.Equal("BIKE_ENDLESS", Application.loadedLevelName);
		Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
		// Menu lands on LEVELSELECTION with the menu background shown and its music playing.
		Steps.Run("back tap 480 429 wait 2");
		Assert.Equal("MAIN_MENU", Application.loadedLevelName);
		Assert.Equal(GAME_STATE.LEVELSELECTION, GameStates.currentState);
		Assert.True(GameManager.SharedInstance.myBackGround.activeInHierarchy && BG().isPlaying);
	}

	[Fact]
	public void ReloadedMenuKeepsOneWorkingMenu()
	{
		AtMenu();
		GameManager first = GameManager.SharedInstance;
		// After the menu scene loads again, the original GameManager stays the shared one. Its
		// legal and exit buttons still work.
		Engine.LoadLevel("MAIN_MENU");
		Steps.Run("wait 1 tap 480 176 back wait 1 tap 380 400");
		Assert.Same(first, GameManager.SharedInstance);
		Assert.Equal(GAME_STATE.EXIT, GameStates.currentState);
		Assert.Contains("OpenURL http://termsofuse.example/english/", Engine.Log);
		Assert.Contains("PostURL TrackSession", Engine.Log);
		NoException();
	}

	[Fact]
	public void TapOnEmptySpaceAndBackWhileLoadingChangeNothing()
	{
		AtMenu();
		int logged = Engine.Log.Count;
		// Taps on points with no button leave the state and the log as they were.
		Steps.Run("tap 60 30 tap 900 620");
		Assert.Equal(GAME_STATE.MAINMENU, GameStates.currentState);
		Assert.Equal(logged, Engine.Log.Count);
		// Back during LOADING is ignored; the level still starts and time runs at scale 1.
		Steps.Run("tap 720 80 wait 0.5 back");
		Assert.Equal(GAME_STATE.LOADING, GameStates.currentState);
		Steps.Run("wait 2");
		Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
		Assert.Equal(1f, Time.timeScale);
	}
}
