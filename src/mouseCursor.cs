using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class mouseCursor : MonoBehaviour
{
public static bool b_loaded = false;

public static bool b_gui = true;

public static bool b_tooltip = false;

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
	x = lastPosition.x - (float)i_xMod;
	y = (float)Screen.height - lastPosition.y - (float)i_yMod;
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
				txtPos = new Vector2(x + (float)43, y + (float)2);
				txtPos.x = ((float)Screen.width <= txtPos.x + (float)textureW + (float)50) ? (txtPos.x - (float)textureW - (float)50) : txtPos.x;
				txtPos.y = ((float)Screen.height - txtPos.y <= (float)55) ? (float)checked(Screen.height - 55) : txtPos.y;
				if (s_tooltip != string.Empty)
				{
					GUI.Label(new Rect(txtPos.x, txtPos.y, (float)checked(textureW + 20), (float)55), s_tooltip, "labelTooltip");
				}
			}
			Graphics.DrawTexture(new Rect(x, y, (float)64, (float)64), t_currentIcon);
		}
	}
}

public virtual void Update()
{
	Vector3 pos = Input.mousePosition;
	if (pos != lastPosition)
	{
		lastPosition = pos;
		x = pos.x - (float)i_xMod;
		y = (float)Screen.height - pos.y - (float)i_yMod;
	}
}

public static void SetCursor(string as_cursorType)
{
	b_loaded = false;
	t_currentIcon = (Texture)Resources.Load(RuntimeServices.op_Addition("Icons/", (object)as_cursorType));
	b_loaded = true;
	string s = as_cursorType;
	if (s == "Heelbrush0_icon_c")
	{
		i_xMod = 20;
		i_yMod = 10;
	}
	else if (s == "Heelbrush1_icon_c")
	{
		i_xMod = 20;
		i_yMod = 10;
	}
	else if (s == "Heelbrush2_icon_c")
	{
		i_xMod = 20;
		i_yMod = 10;
	}
	else if (s == "Heelbrush3_icon_c")
	{
		i_xMod = 20;
		i_yMod = 10;
	}
	else if (s == "Heelbrush4_icon_c")
	{
		i_xMod = 20;
		i_yMod = 10;
	}
	else if (s == "Heelbrush5_icon_c")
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
