using UnityEngine;

/// <summary>
/// The scenes the game loads, each built in code from plain objects with the Inspector fields
/// its scripts read. Application.LoadLevel finds them by name in Engine.Scenes.
/// </summary>
public static partial class Scenes
{
	public static void Register()
	{
		Engine.Scenes["MAIN_MENU"] = MainMenu;
		for (int i = 1; i <= 3; i++)
		{
			int level = i;
			Engine.Scenes["Level" + i] = () => Robbery(level);
		}
		foreach (string name in new[] { "FIGHT4", "FIGHT5", "FIGHT_ENDLESS" })
			Engine.Scenes[name] = () => Fight(name);
		foreach (string name in new[] { "BIKE1", "BIKE2", "BIKE3", "BIKE4", "BIKE5", "BIKE_ENDLESS", "BIKE_CUTSCENE" })
			Engine.Scenes[name] = () => Bike(name);
	}
}
