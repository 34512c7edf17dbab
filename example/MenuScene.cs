using UnityEngine;

public static partial class Scenes
{
	// One 3D button per tag that GameManager.GetCurrentUIButton handles, a row of seven each at
	// screen x 120, 240 .. 840 and y 80, 176 .. 560 (y down) in the menu view, on the boards of
	// MenuRowBoard. Board 5 is the exit board, out of sight until the back key brings it in front
	// of the screen view.
	static readonly string[][] MenuRows = {
		new[] { "TEX_LEVEL_1", "TEX_LEVEL_2", "TEX_LEVEL_3", "TEX_LEVEL_4", "TEX_LEVEL_5", "BTN_CHASE_SURVIVAL", "BTN_FIGHT_SURVIVAL" },
		new[] { "BTN_BACK", "BTN_HELP_LEFT", "BTN_HELP_RIGHT", "BTN_DG_ENG", "BTN_DG_DMCA", "BTN_DG_GTU", "BTN_DG_PRI" },
		new[] { "BTN_STORE_BACK", "BTN_STORE_LEFT", "BTN_STORE_RIGHT", "BTN_STORE_BIKES", "BTN_STORE_BONUS", "BTN_STORE_MORECOINS", "BTN_BONUS_LEFT" },
		new[] { "BTN_BONUS_RIGHT", "01_BTN_STORE_UPDATE", "02_BTN_STORE_UPDATE", "03_BTN_STORE_UPDATE", "04_BTN_STORE_UPDATE", "05_BTN_STORE_BUY", "06_BTN_STORE_UPDATE" },
		new[] { "07_BTN_STORE_UPDATE", "08_BTN_STORE_UPDATE", "09_BTN_STORE_UPDATE", "TEX_BUY_2000", "TEX_BUY_4500", "TEX_BUY_10000", "01_BTN_STORE_BONUS_BUY" },
		new[] { "02_BTN_STORE_BONUS_BUY", "03_BTN_STORE_BONUS_BUY", "04_BTN_STORE_BONUS_BUY", "05_BTN_STORE_BONUS_BUY", "06_BTN_STORE_BONUS_BUY", "07_BTN_STORE_BONUS_BUY", "08_BTN_STORE_BONUS_BUY" },
	};
	static readonly int[] MenuRowBoard = { 0, 1, 2, 2, 3, 4 };

	// Local camera positions: the menu view faces the rows at 10 units; the screen view faces, at
	// 10 units, the spot where ButtonClick puts the exit board (4.078739, 0, -6.021553).
	static readonly Vector3 MenuView = new Vector3(-20, 0, -10);
	static readonly Vector3 ScreenView = new Vector3(4.078739f, 0, -16.021553f);

	/// <summary>
	/// MAIN_MENU: the persistent GameManager carries the whole 3D menu (background with the boards,
	/// UI camera, BG music), so a reloaded MAIN_MENU's duplicate and its copies go and every tap
	/// still goes through the live camera.
	/// </summary>
	static void MainMenu()
	{
		GameObject manager = new GameObject("GameManager");
		GameManager game = manager.AddComponent<GameManager>();
		game.nextCurrentState = GAME_STATE.INGAMEROBERY; // the state the bike cutscene's finish opens Level1 in
		manager.AddComponent<MySound>();
		manager.AddComponent<PopUpManager>();
		manager.AddComponent<LeanTweenManager>();

		game.myBackGround = MenuChild("Background", manager, Vector3.zero);
		game.myUICamera = MenuChild("UICamera", manager, MenuView);
		Camera camera = game.myUICamera.AddComponent<Camera>();
		UIButtonManager buttons = game.myUICamera.AddComponent<UIButtonManager>();
		buttons.UICamera = camera;
		UICameraController flight = game.myUICamera.AddComponent<UICameraController>();
		flight.menuView = MenuView;
		flight.screenView = ScreenView;
		MenuChild("BGSound", manager, Vector3.zero).AddComponent<PlayBGSound>();

		buttons.currentBoard = new GameObject[6];
		for (int i = 0; i < 6; i++)
			buttons.currentBoard[i] = MenuChild(i == 5 ? "ExitBoard" : "Board" + i, game.myBackGround, i == 5 ? new Vector3(4.078739f, -50, -6.021553f) : Vector3.zero);

		Vector3 centre = camera.ScreenToWorldPoint(new Vector3(480, 320, 10));
		for (int row = 0; row < MenuRows.Length; row++)
			for (int col = 0; col < 7; col++)
				MenuButton(MenuRows[row][col], buttons.currentBoard[MenuRowBoard[row]], camera.ScreenToWorldPoint(new Vector3(120 + 120 * col, 640 - (80 + 96 * row), 10)));
		// The exit board's buttons sit at screen (380, 400) and (580, 400) once it is in front of the screen view.
		MenuButton("BTN_EXIT_YES", buttons.currentBoard[5], camera.ScreenToWorldPoint(new Vector3(380, 240, 10)) - centre);
		MenuButton("BTN_EXIT_NO", buttons.currentBoard[5], camera.ScreenToWorldPoint(new Vector3(580, 240, 10)) - centre);

		UIBikeUpgradeController store = buttons.currentBoard[2].AddComponent<UIBikeUpgradeController>();
		store.bonusID = new[] { "autoRepair", "obstacles", "pushTime", "starAchive", "robbing", "robberyTime", "boostNitro" };
		store.bonusPurchased = new bool[7];
		store.CycleNitrous = new float[] { 60, 70 };
		store.CycleAcceleration = new float[] { 0.3f, 0.5f, 1 };
		// Levels 1 and 2 keep BikeController's base values; UpgradeBike sets 3 to 5.
		store.BikeNitrous = new float[] { 80, 80, 65, 80, 90 };
		store.BikeAcceleration = new float[] { 1.2f, 1.2f, 1.2f, 1.5f, 2 };
		store.TotalCoin = MenuChild("TotalCoin", buttons.currentBoard[2], camera.ScreenToWorldPoint(new Vector3(480, 620, 10))).AddComponent<TextMesh>();
	}

	static GameObject MenuChild(string name, GameObject parent, Vector3 localPosition)
	{
		return Obj(name, parent.transform, localPosition.x, localPosition.y, localPosition.z).gameObject;
	}

	// A tagged collider of 100x78 pixels in view, with a clip of the tag's name for GetCurrentUIButton to play.
	static void MenuButton(string tag, GameObject board, Vector3 localPosition)
	{
		GameObject button = MenuChild(tag, board, localPosition);
		button.tag = tag;
		button.AddComponent<BoxCollider>().size = new Vector3(1.8f, 1.4f, 0.2f);
		Clip(button.AddComponent<Animation>(), tag, 1);
	}
}
