/*
 * Replaces the hardware cursor with a texture drawn in OnGUI, plus an optional tooltip label. All
 * cursor state is static, so other code changes the icon and tooltip through SetCursor and
 * SetTooltip. Update converts the mouse position into GUI coordinates with the Y axis flipped.
 * DontDestroyOnLoad keeps the object across scene loads.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class mouseCursor : MonoBehaviour
{
public static bool b_loaded = false;

public static bool b_gui = true;

public static bool b_tooltip = false;

/// <summary>
/// Offsets subtracted from the mouse position so the icon's point sits under the pointer.
/// </summary>
public static int i_xMod = 10;

public static int i_yMod = 4;

public static Texture t_currentIcon;

public static string s_tooltip;

private Vector3 lastPosition;

private float x;

private float y;

public GUISkin skin;

public int iX;

public int iY;

public virtual void Start()
{
	DontDestroyOnLoad(this);
	Screen.showCursor = false;
	lastPosition = Input.mousePosition;
	x = lastPosition.x - i_xMod;
	// GUI Y runs downward, so it is flipped. For example, on a 768-high screen a mouse at y 300
	// with offset 4 gives 464.
	y = Screen.height - lastPosition.y - i_yMod;
	s_tooltip = string.Empty;
	SetCursor("DefaultCursor_icon");
}

public virtual void OnGUI()
{
	int textureW = default(int);
	Vector2 txtPos = default(Vector2);
	if (b_gui)
	{
		GUI.depth = -10;
		GUI.skin = skin;
		if (b_loaded)
		{
			if (b_tooltip)
			{
				textureW = checked((int)GUI.skin.GetStyle("labelTooltip").CalcSize(new GUIContent(s_tooltip)).x);
				txtPos = new Vector2(x + 43, y + 2);
				// A tooltip that would reach within 50 pixels of the right edge flips to the left
				// of the cursor. For example, at width 1024, x 943 and width 100, it moves to 793.
				txtPos.x = (Screen.width <= txtPos.x + textureW + 50) ? (txtPos.x - textureW - 50) : txtPos.x;
				// Pulls the 55-pixel label up so it stays on screen.
				txtPos.y = (Screen.height - txtPos.y <= 55) ? checked(Screen.height - 55) : txtPos.y;
				if (s_tooltip != string.Empty)
				{
					GUI.Label(new Rect(txtPos.x, txtPos.y, checked(textureW + 20), 55), s_tooltip, "labelTooltip");
				}
			}
			Graphics.DrawTexture(new Rect(x, y, 64, 64), t_currentIcon);
		}
	}
}

public virtual void Update()
{
	Vector3 pos = Input.mousePosition;
	// Position is recomputed only on movement, so new offsets from SetCursor take effect after the
	// next move.
	if (pos != lastPosition)
	{
		lastPosition = pos;
		x = pos.x - i_xMod;
		y = Screen.height - pos.y - i_yMod;
	}
}

public static void SetCursor(string as_cursorType)
{
	b_loaded = false;
	t_currentIcon = (Texture)Resources.Load(RuntimeServices.op_Addition("Icons/", (object)as_cursorType));
	b_loaded = true;
	// The six listed brush icons use a 20,10 offset; any other name uses 10,4.
	if (as_cursorType == "Heelbrush0_icon_c")
	{
		i_xMod = 20;
		i_yMod = 10;
	}
	else if (as_cursorType == "Heelbrush1_icon_c")
	{
		i_xMod = 20;
		i_yMod = 10;
	}
	else if (as_cursorType == "Heelbrush2_icon_c")
	{
		i_xMod = 20;
		i_yMod = 10;
	}
	else if (as_cursorType == "Heelbrush3_icon_c")
	{
		i_xMod = 20;
		i_yMod = 10;
	}
	else if (as_cursorType == "Heelbrush4_icon_c")
	{
		i_xMod = 20;
		i_yMod = 10;
	}
	else if (as_cursorType == "Heelbrush5_icon_c")
	{
		i_xMod = 20;
		i_yMod = 10;
	}
	else
	{
		i_xMod = 10;
		i_yMod = 4;
	}
}

public static void SetCursor(Texture at_cursorIcon)
{
	b_loaded = false;
	t_currentIcon = at_cursorIcon;
	b_loaded = true;
	i_xMod = 10;
	i_yMod = 4;
}

public static void ShowCursor(bool ab_value)
{
	b_gui = ab_value;
}

public static void SetTooltip(bool ab_value, string as_tooltip)
{
	b_tooltip = ab_value;
	s_tooltip = as_tooltip;
}
}
