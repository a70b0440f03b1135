/*
 * GUI helpers shared by the menus: the alpha of GUI.color and its fades, the hover info windows
 * (drawn in their own skin, the caller's skin kept) and the level bar of the info building.
 */
using UnityEngine;

[System.Serializable]
public class guiGlobal
{
	private static GUISkin skin;

	public static void Init()
	{
		skin = (GUISkin)Resources.Load("GUI/GUISkinBuilding");
		SetAlpha(1);
	}

	public static void SetAlpha(float af_alpha)
	{
		Color color = GUI.color;
		color.a = af_alpha;
		GUI.color = color;
	}

	/// Moves af_alpha by ai_direction * af_speed per second, stopping at af_target.
	public static float Fade(int ai_direction, float af_target, float af_alpha, float af_speed)
	{
		af_alpha += ai_direction * af_speed * Time.deltaTime;
		if (ai_direction > 0 && af_alpha > af_target) af_alpha = af_target;
		if (ai_direction < 0 && af_alpha < af_target) af_alpha = af_target;
		return af_alpha;
	}

	public static float[] AlphaSave()
	{
		Color color = GUI.color;
		return new float[] {color.r, color.g, color.b, color.a};
	}

	public static void AlphaRestore(float[] af_color)
	{
		GUI.color = new Color(af_color[0], af_color[1], af_color[2], af_color[3]);
	}

	/// A horse: {level, name, strength/speed/stamina lines, dexterity/reflex/intelligence lines, ...}.
	public static void InfoWindow2(Rect ar_rect, string[] as_description)
	{
		InfoWindow(ar_rect, as_description[1], as_description[0], string.Empty, as_description[2], as_description[3], null);
	}

	/// An item: {title, level, price (may be empty), left column, right column}.
	public static void InfoWindow3(Rect ar_rect, string[] as_description)
	{
		InfoWindow(ar_rect, as_description[0], as_description[1], as_description[2], as_description[3], as_description[4], null);
	}

	/// A colt: {title, level, price, its breed's text} beside its picture.
	public static void InfoWindowHorse2(Rect ar_rect, string[] as_description, Texture at_texture)
	{
		InfoWindow(ar_rect, as_description[0], as_description[1], as_description[2], as_description[3], null, at_texture);
	}

	private static void InfoWindow(Rect ar_rect, string as_title, string as_line1, string as_line2, string as_left, string as_right, Texture at_texture)
	{
		GUISkin skinSave = GUI.skin;
		if (skin == null) Init();
		GUI.skin = skin;
		float f_x = (at_texture != null) ? 148 : 20;
		float f_width = ar_rect.width - f_x - 20;
		GUI.BeginGroup(ar_rect);
		GUI.Box(new Rect(0, 0, ar_rect.width, ar_rect.height), string.Empty, "boxGreen");
		GUI.Label(new Rect(0, 5, ar_rect.width, 30), as_title, "label20YellowCenter");
		if (at_texture != null) GUI.DrawTexture(new Rect(10, 40, 128, 128), at_texture);
		GUI.Label(new Rect(f_x, 40, f_width, 20), as_line1, "label14Yellow");
		GUI.Label(new Rect(f_x, 60, f_width, 20), as_line2, "label14Yellow");
		if (as_right == null) GUI.Label(new Rect(f_x, 90, f_width, ar_rect.height - 100), as_left, "label14Yellow");
		else {
			GUI.Label(new Rect(f_x, 90, f_width / 2, ar_rect.height - 100), as_left, "label14Yellow");
			GUI.Label(new Rect(f_x + f_width / 2, 90, f_width / 2, ar_rect.height - 100), as_right, "label14Yellow");
		}
		GUI.EndGroup();
		GUI.skin = skinSave;
	}

	/// A bar filled to the horse's trained percent (0..100) with its level on it.
	public static void GuiLevelIndicator(Rect ar_rect, int ai_level, float af_percent)
	{
		if (af_percent > 100) af_percent = 100;
		if (af_percent < 0) af_percent = 0;
		GUI.Box(ar_rect, string.Empty, "boxGreen");
		GUI.Box(new Rect(ar_rect.x, ar_rect.y, ar_rect.width * af_percent / 100, ar_rect.height), string.Empty, "boxGreenNoAlpha");
		GUI.Label(ar_rect, ai_level.ToString(), "label20YellowCenter");
	}
}
