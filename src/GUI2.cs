/*
 * Replaces GUI.Window with versions that first draw an invisible button over the window rectangle
 * and then draw the window itself. The button uses an empty GUIStyle, so nothing shows, but clicks
 * inside that rectangle are taken by it rather than by other controls. Every overload follows the
 * same two steps, differing only in the title and style passed on.
 */
using UnityEngine;

[System.Serializable]
public class GUI2 : GUI
{

public GUI2 ()
{
}

public new static void Window (int i_id, Rect r_rect, GUI.WindowFunction func, string s_text) {
	GUIStyle gs_style = new GUIStyle();
	GUI.Button(r_rect, string.Empty, gs_style);
	GUI.Window(i_id, r_rect, func, s_text);
}

public new static void Window (int i_id, Rect r_rect, GUI.WindowFunction func, Texture t_image) {
	GUIStyle gs_style = new GUIStyle();
	GUI.Button(r_rect, string.Empty, gs_style);
	GUI.Window(i_id, r_rect, func, t_image);
}

public new static void Window (int i_id, Rect r_rect, GUI.WindowFunction func, GUIContent gc_content) {
	GUIStyle gs_style = new GUIStyle();
	GUI.Button(r_rect, string.Empty, gs_style);
	GUI.Window(i_id, r_rect, func, gc_content);
}

public new static void Window (int i_id, Rect r_rect, GUI.WindowFunction func, string s_text, GUIStyle gs_style) {
	GUIStyle _gs_style = new GUIStyle();
	GUI.Button(r_rect, string.Empty, _gs_style);
	GUI.Window(i_id, r_rect, func, s_text, gs_style);
}

/// <summary>
/// The caller's style goes to the window, and the blank one only to the button.
/// </summary>
public new static void Window (int i_id, Rect r_rect, GUI.WindowFunction func, Texture t_image, GUIStyle gs_style) {
	GUIStyle _gs_style = new GUIStyle();
	GUI.Button(r_rect, string.Empty, _gs_style);
	GUI.Window(i_id, r_rect, func, t_image, gs_style);
}

public new static void Window (int i_id, Rect r_rect, GUI.WindowFunction func, GUIContent gc_title, GUIStyle gs_style) {
GUIStyle _gs_style = new GUIStyle();
GUI.Button(r_rect, string.Empty, _gs_style);
GUI.Window(i_id, r_rect, func, gc_title, gs_style);
}
public void  Main (){
}
}
