// Part of the stand-in for the Unity engine (written from the callers): immediate-mode GUI that records what it draws.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct GUIDraw
	{
		public string Kind;   // "texture", "label", "button"
		public string Text;   // texture name or label/button text
		public Rect Rect;     // screen rect: group offsets applied, clipped to the group
		public Color Color;
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public enum TextAnchor { UpperLeft, MiddleCenter }

	public static class GUI
	{
		public static bool enabled = true;
		public static Color color = Color.white;
		// Group origins (unclipped) and clip rects, in screen pixels, y down.
		static readonly List<KeyValuePair<Vector2, Rect>> groups = new List<KeyValuePair<Vector2, Rect>>();
		internal static Vector2 pressAt;
		internal static Vector2 Pointer { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }

		public static void DrawTexture(Rect position, Texture image) { Record("texture", image.name, position, color); }
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Color t = style.normal.textColor;
			Record("label", text, position, new Color(t.r * color.r, t.g * color.g, t.b * color.b, t.a * color.a));
		}

		// True in the frame the pointer is released inside, if it was pressed inside too.
		public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(Record("button", text, position, color)); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Clicked(Record("button", image.name, position, color)); }
		// True each frame the pointer is held inside.
		public static bool RepeatButton(Rect position, Texture image, GUIStyle style) { return Held(Record("button", image.name, position, color)); }

		public static void BeginGroup(Rect position)
		{
			Rect r = ToScreen(position);
			groups.Add(new KeyValuePair<Vector2, Rect>(new Vector2(r.x, r.y), Clip(r)));
		}
		public static void EndGroup() { groups.RemoveAt(groups.Count - 1); }

		static Rect ToScreen(Rect r)
		{
			if (groups.Count == 0) return r;
			Vector2 o = groups[groups.Count - 1].Key;
			return new Rect(o.x + r.x, o.y + r.y, r.width, r.height);
		}
		static Rect Clip(Rect r)
		{
			if (groups.Count == 0) return r;
			Rect c = groups[groups.Count - 1].Value;
			float x = Mathf.Max(r.x, c.x), y = Mathf.Max(r.y, c.y);
			return new Rect(x, y, Mathf.Max(0, Mathf.Min(r.xMax, c.xMax) - x), Mathf.Max(0, Mathf.Min(r.yMax, c.yMax) - y));
		}

		static Rect? Record(string kind, string text, Rect position, Color c)
		{
			Rect r = Clip(ToScreen(position));
			if (r.width <= 0 || r.height <= 0) return null;
			Engine.Drawn.Add(new GUIDraw { Kind = kind, Text = text, Rect = r, Color = c });
			return r;
		}
		static bool Inside(Rect? r, Vector2 p) { return r.HasValue && r.Value.Contains(p); }
		static bool Clicked(Rect? r) { return enabled && Input.GetMouseButtonUp(0) && Inside(r, Pointer) && Inside(r, pressAt); }
		static bool Held(Rect? r) { return enabled && Input.GetMouseButton(0) && Inside(r, Pointer); }

		internal static void Reset() { enabled = true; color = Color.white; groups.Clear(); }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public FontStyle fontStyle;
		public GUIStyleState normal = new GUIStyleState();

		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public class GUIText : Behaviour
	{
		public string text;
		public int fontSize;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
}
