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

	/// <summary>A new object under parent (none for the scene's root) at that local position.</summary>
	internal static Transform Obj(string name, Transform parent, float x, float y, float z)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		t.localPosition = new Vector3(x, y, z);
		return t;
	}

	/// <summary>A clip of that name, length and wrap mode, added to the Animation.</summary>
	internal static AnimationClip Clip(Animation anim, string name, float length, WrapMode mode = WrapMode.Default)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = length;
		clip.wrapMode = mode;
		anim.AddClip(clip, name);
		return clip;
	}
}
