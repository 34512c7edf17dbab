using UnityEngine;

/// <summary>
/// IMGUI helpers in the game's 960x640 virtual space. setGUIScale keeps the factor from that space
/// to the screen, and every rect is scaled by it before GUI draws it.
/// </summary>
public static class gui {

	public static bool isBackKeyPressed;

	static float scaleX = 1;
	static float scaleY = 1;

	public static void setGUIScale()
	{
		scaleX = Screen.width / 960f;
		scaleY = Screen.height / 640f;
	}

	static Rect ScaledRect(float x, float y, float w, float h)
	{
		return new Rect(x * scaleX, y * scaleY, w * scaleX, h * scaleY);
	}

	public static void DrawTexture(float x, float y, float w, float h, IMAGE_TYPE type)
	{
		GUI.DrawTexture(ScaledRect(x, y, w, h), Images.getTexture(type));
	}

	// True in the frame the pointer is released inside; shows active while it is held inside.
	public static bool Button(float x, float y, float w, float h, IMAGE_TYPE normal, IMAGE_TYPE active)
	{
		return GUI.Button(ScaledRect(x, y, w, h), Images.getTexture(Contains_POS(x, y, w, h) ? active : normal), GUIStyle.none);
	}

	public static bool Button(float x, float y, float w, float h, string text, GUIStyle style)
	{
		return GUI.Button(ScaledRect(x, y, w, h), text, style);
	}

	// True every frame the pointer is held inside. styleName names a skin style; there is no skin, so it draws plain.
	public static bool RepeatButton(float x, float y, float w, float h, IMAGE_TYPE normal, IMAGE_TYPE active, string styleName = "")
	{
		return GUI.RepeatButton(ScaledRect(x, y, w, h), Images.getTexture(Contains_POS(x, y, w, h) ? active : normal), GUIStyle.none);
	}

	public static void Label(float x, float y, float w, float h, string text, int fontSize = 0)
	{
		Label(x, y, w, h, text, fontSize, 0, Color.white, TextAnchor.UpperLeft);
	}

	public static void Label(float x, float y, float w, float h, string text, int fontSize, Color color, TextAnchor anchor = TextAnchor.UpperLeft)
	{
		Label(x, y, w, h, text, fontSize, 0, color, anchor);
	}

	// fontStyle is a FontStyle value (2 = Italic).
	public static void Label(float x, float y, float w, float h, string text, int fontSize, int fontStyle, Color color, TextAnchor anchor)
	{
		GUIStyle style = new GUIStyle();
		style.fontSize = (int)(fontSize * scaleY);
		style.fontStyle = (FontStyle)fontStyle;
		style.normal.textColor = color;
		style.alignment = anchor;
		GUI.Label(ScaledRect(x, y, w, h), text, style);
	}

	// text is the group's caption (always empty in the game).
	public static void BeginGroup(float x, float y, float w, float h, string text = "")
	{
		GUI.BeginGroup(ScaledRect(x, y, w, h));
	}

	public static void EndGroup()
	{
		GUI.EndGroup();
	}

	// True while the pointer is down inside the virtual rect (GUI y runs down, the pointer's y up).
	public static bool Contains_POS(float x, float y, float w, float h)
	{
		Vector3 pos = Input.mousePosition;
		return Input.GetMouseButton(0) && ScaledRect(x, y, w, h).Contains(new Vector2(pos.x, Screen.height - pos.y));
	}
}
