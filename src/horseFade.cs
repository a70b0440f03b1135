/*
 * Draws a full-screen texture whose alpha rises on FadeIn and falls on FadeOut, until FadeOver
 * stops the drawing. FadeOut keeps the fade flag on, so it only has an effect after FadeIn.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class horseFade : MonoBehaviour {
	private bool b_fade = false;
	private bool b_fadeIn = false;
	private bool b_fadeOut = false;
	
	private float f_alpha;
	
	public Texture t_fade;
	
	public void OnGUI(){
		if(b_fade){
			// A depth of -9 draws this over GUI elements with a higher depth.
			GUI.depth = -9;
			if(b_fadeIn)
				f_alpha = guiGlobal.Fade(1, 1, f_alpha, 1);
			
			if(b_fadeOut)
				f_alpha = guiGlobal.Fade(-1, 0, f_alpha, 1);
			
			Color c_color = GUI.color;
			c_color.a = f_alpha;
			GUI.color = c_color;
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), t_fade);
			
			// Alpha goes back to 1 so later GUI drawing is not translucent.
			c_color = GUI.color;
			c_color.a = 1;
			GUI.color = c_color;
		}
	}
	
	public void FadeIn(){
		b_fade = true;
		b_fadeIn = true;
	}
	
	public void FadeOut(){
		b_fadeIn = false;
		b_fadeOut = true;
	}
	
	public void FadeOver(){
		b_fade = false;
		b_fadeIn = false;
		b_fadeOut = false;
	}
}
