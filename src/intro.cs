/*
 * Shows a full-screen picture that fades in and then out, and afterwards activates go_next. Show
 * drives the timing: it sets a fade direction, which OnGUI passes to guiGlobal.Fade every frame,
 * fading in for two seconds and fading out for one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
/// Intro
public class intro : MonoBehaviour
{
	public GameObject go_next;
	public Texture t_picture;
	private float f_alpha = 0;
	/// <summary>
	/// 1 fades toward alpha 1, −1 fades toward 0, and 0 keeps the current alpha.
	/// </summary>
	private int i_fadedirection = 0;
	public bool b_autoStart = true;
	
	public void Start()
	{
		if (b_autoStart)
			StartCoroutine(Show());
	}
	
	public void OnGUI()
	{
		// Alpha is applied before the texture is drawn, so the picture uses this frame's fade
		// value.
		guiGlobal.SetAlpha(f_alpha);
		
		if (i_fadedirection > 0)
			f_alpha = guiGlobal.Fade(i_fadedirection, 1, f_alpha, 1);
		if (i_fadedirection < 0)
			f_alpha = guiGlobal.Fade(i_fadedirection, 0, f_alpha, 1);
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),t_picture);
	}
	
	public IEnumerator Show()
	{
		if (audio)
			audio.Play();
		
		i_fadedirection = 1;
		yield return new WaitForSeconds(2);
		i_fadedirection = -1;
		yield return new WaitForSeconds(1);
		go_next.active = true;
		yield break;
	}
	
} // class
