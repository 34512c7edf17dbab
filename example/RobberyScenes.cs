using UnityEngine;

/// <summary>
/// The robbery levels Level1..Level3: two floors joined by a door pair, with Salman walking
/// along x (README "Robbery levels" lists where each object stands).
/// </summary>
public static partial class Scenes
{
	// Per level: tables and clock minutes. The ground floor holds the first half of the tables.
	static readonly int[] RobberyTables = { 4, 6, 17 };
	static readonly int[] RobberyMinutes = { 3, 4, 5 };
	const float RobberyFloor = 4f;

	static void Robbery(int level)
	{
		int tables = RobberyTables[level - 1], ground = (tables + 1) / 2;
		float door = 6 + 3 * ground;

		var cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 3, -10);

		new GameObject("InGameController").AddComponent<InGameController>().minutes = RobberyMinutes[level - 1];
		new GameObject("PasswordController").AddComponent<PasswordController>();
		new GameObject("LetterPopup").AddComponent<LetterPopup>();

		var salman = new GameObject("Salman");
		salman.tag = "Player";
		salman.transform.position = new Vector3(0, 1, 0);
		var body = salman.AddComponent<CharacterController>();
		body.radius = 0.4f;
		body.height = 2;
		var anim = salman.AddComponent<Animation>();
		foreach (SALMAN_STATES state in System.Enum.GetValues(typeof(SALMAN_STATES)))
		{
			bool loop = state == SALMAN_STATES.STANDINGIDLE || state == SALMAN_STATES.SNEAKWALK || state == SALMAN_STATES.NORMALWALK;
			Clip(anim, state.ToString(), loop ? 1 : 0.5f, loop ? WrapMode.Loop : WrapMode.Once);
		}
		salman.AddComponent<Salman>().TablesMoneyEarnedOrNot = new bool[tables];

		// Ground floor, left to right: switch, computer, start, key 1, tables, door, guard,
		// password door, key 2, exit. Upper floor: the door and the other tables, leftwards.
		var exit = Trigger("ExitLock", door + 12, 0, null).AddComponent<KeyLock2>();
		Trigger("Switch", -6, 0, null).AddComponent<CameraPan1stLevel>().objective = exit.transform;
		var securityCamera = new GameObject("SecurityCamera");
		securityCamera.transform.position = new Vector3(-3, 3.5f, 1);
		Trigger("Computer", -3, 0, null).AddComponent<HackingCamera>().securityCamera = securityCamera;
		Trigger("DoorKey1", 3, 0, null).AddComponent<DoorKey1>();
		for (int i = 0; i < tables; i++)
		{
			if (i < ground)
				Trigger("Table" + (i + 1), 6 + 3 * i, 0, "Table");
			else
				Trigger("Table" + (i + 1), door - 3 * (i - ground + 1), 1, "Table");
		}
		Trigger("Door", door, 0, "Door");
		Trigger("Door", door, 1, "Door");
		Trigger("Guard", door + 3, 0, "Guard");
		Trigger("PasswordDoor", door + 6, 0, null).AddComponent<DoorLock1>();
		Trigger("DoorKey2", door + 9, 0, null).AddComponent<DoorKey2>();
	}

	/// <summary>A 1.5 wide trigger box on a floor (0 ground, 1 upper), as tall as Salman.</summary>
	static GameObject Trigger(string name, float x, int floor, string tag)
	{
		var go = new GameObject(name);
		if (tag != null)
			go.tag = tag;
		go.transform.position = new Vector3(x, floor * RobberyFloor + 1, 0);
		var box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(1.5f, 2, 2);
		return go;
	}
}
