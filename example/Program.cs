using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part of the game: starts it at MAIN_MENU as the game starts, then runs the steps
/// given as arguments, each on the engine's frame loop.
/// </summary>
public static class Steps
{
	public static void Main(string[] args)
	{
		Start();
		Run(args);
	}

	/// <summary>Empties the engine, registers the scenes and loads MAIN_MENU.</summary>
	public static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		Engine.LoadLevel("MAIN_MENU");
	}

	public static void Run(params string[] args)
	{
		if (args.Length == 1)
			args = args[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "wait": Engine.Run(Num(args[++i])); break;
				case "tap":
					Pointer(Num(args[++i]), Num(args[++i]), true);
					Engine.Frame();
					Input.SetMouseButton(false);
					Engine.Frame();
					break;
				case "hold":
					Pointer(Num(args[++i]), Num(args[++i]), true);
					Engine.Run(Num(args[++i]));
					Input.SetMouseButton(false);
					Engine.Frame();
					break;
				case "tilt": Input.acceleration = new Vector3(Num(args[++i]), 0, 0); break;
				case "back": Input.PressKey(KeyCode.Escape); Engine.Frame(); break;
				case "pref": PlayerPrefs.SetInt(args[++i], (int)Num(args[++i])); break;
				case "load":
					GameManager.SharedInstance.currentState = GAME_STATE.INGAME;
					GameManager.SharedInstance.StartCoroutine(GameManager.SharedInstance.LoadInGame(args[++i], 0.1f, false));
					break;
				case "screen": Console.Write(Screen()); break;
				default: throw new ArgumentException("unknown step: " + args[i]);
			}
		}
	}

	/// <summary>What the last frame drew, a line each, then the GAME_STATE.</summary>
	public static string Screen()
	{
		var text = new System.Text.StringBuilder();
		foreach (GUIDraw d in Engine.Drawn)
			text.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} at {2:0.#},{3:0.#} size {4:0.#}x{5:0.#}",
				d.Kind, d.Text, d.Rect.x, d.Rect.y, d.Rect.width, d.Rect.height));
		text.AppendLine("state " + GameStates.currentState);
		return text.ToString();
	}

	/// <summary>Puts the pointer at a point of the 960x640 screen, y down, as a touch does.</summary>
	static void Pointer(float x, float y, bool down)
	{
		Input.mousePosition = new Vector3(x, UnityEngine.Screen.height - y, 0);
		Input.SetMouseButton(down);
	}

	static float Num(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}
