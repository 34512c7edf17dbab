// Part of the stand-in for the Unity engine (written from the callers): Input, fed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27, N = 110 }

	public static class Input
	{
		public static Vector3 mousePosition;   // pixels, y up
		public static Vector3 acceleration;
		public static bool multiTouchEnabled = true;
		static bool held, down, up;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		// Host: presses or releases the pointer (mouse button 0 / a touch).
		public static void SetMouseButton(bool isDown)
		{
			if (isDown == held) return;
			held = isDown;
			if (isDown) down = true; else up = true;
		}
		// Host: GetKeyDown(key) is true during the next frame.
		public static void PressKey(KeyCode key) { keys.Add(key); }

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		internal static void EndFrame() { down = up = false; keys.Clear(); }
		internal static void Reset()
		{
			EndFrame(); held = false; GUI.pressAt = new Vector2(0, 0);
			mousePosition = acceleration = Vector3.zero;
			multiTouchEnabled = true;
		}
	}
}
