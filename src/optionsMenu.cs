/*
 * Draws the options hub as a full-screen window and turns each button press into a short
 * coroutine. The coroutine plays the button click, waits for the length returned by
 * profile.PlayAudioClip, and then hands control on. The graphics, sound, settings and Facebook
 * buttons enable the sub-menu object assigned in the Inspector and disable this menu's own object.
 * Back instead sends QuitMenu to the components on this object. Language, resolution mode and
 * effects volume are read from static members of profile.
 */
using System;
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[Serializable]
public class optionsMenu : MonoBehaviour
{
	private GameObject prof;
	private profile properties;
	public GUISkin skin;
	public Texture t_headerLowRes;
	public Texture t_headerHiRes;
	public GameObject go_optionsGraphics;
	public GameObject go_optionsSound;
	public GameObject go_optionsSettings;
	public GameObject go_optionsFacebook;
	public Texture t_headerIconHiRes;
	
	public void Start()
	{
		// GameObject.Find returns null when no object named "profile" exists, and the GetComponent
		// call on the next line would then throw.
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
	}
	
	public void OnGUI()
	{
		GUI.skin = skin;
		// The window covers the whole screen under id 10, and it is brought to the front on every
		// OnGUI call so it stays above other IMGUI windows.
		GUI2.Window(10, new Rect(0, 0, Screen.width, Screen.height), new GUI.WindowFunction(WindowFunction), string.Empty, "windowEmpty");
		GUI.BringWindowToFront(10);
	}
	
	public void WindowFunction(int windowID)
	{
		// Only the hi-res layout is drawn; when profile.b_hiRes is false the window stays empty
		// and no button can be pressed.
		if (profile.b_hiRes)
		{
			// Centres a 550 by 800 group: on a 1024 by 768 screen it starts at (237, -16), and
			// every rect below is relative to that corner.
			GUI.BeginGroup(new Rect(checked((Screen.width / 2) - 275), checked((Screen.height / 2) - 400), 550, 800));
			GUI.Box(new Rect(0, 200, 550, 535), string.Empty, "boxGreen");
			Graphics.DrawTexture(new Rect(19, 16, 512, 256), this.t_headerHiRes);
			Graphics.DrawTexture(new Rect(150 + 1, -20, 248, 230), this.t_headerIconHiRes);
			GUI.Label(new Rect(0, 200, 550, 65), dictionary.GetWord("M_Options", profile.language, 2));
			// The buttons sit 80 pixels apart, from y 285 down to y 605, each 70 high, inside the
			// green box that spans y 200 to 735.
			if (GUI.Button(new Rect(40, 200 + 85, 470, 70), dictionary.GetWord("M_Graphics", profile.language, 2), "buttonEmpty"))
			{
				StartCoroutine(GraphicsMenu());
			}
			if (GUI.Button(new Rect(40, 200 + 165, 470, 70), dictionary.GetWord("M_Sound", profile.language, 2), "buttonEmpty"))
			{
				StartCoroutine(SoundMenu());
			}
			if (GUI.Button(new Rect(40, 200 + 245, 470, 70), dictionary.GetWord("M_Settings", profile.language, 2), "buttonEmpty"))
			{
				StartCoroutine(SettingsMenu());
			}
			if (GUI.Button(new Rect(40, 200 + 325, 470, 70), "Facebook", "buttonEmpty"))
			{
				StartCoroutine(FacebookMenu());
			}
			if (GUI.Button(new Rect(40, 200 + 405, 470, 70), dictionary.GetWord("M_Back", profile.language, 2), "buttonEmpty"))
			{
				StartCoroutine(Back());
			}
			GUI.EndGroup();
		}
	}
	
	public IEnumerator GraphicsMenu()
	{
		float f_fadeTime = default(float);
		f_fadeTime = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_fadeTime);
		// The other three switching coroutines repeat these steps with a different target object.
		go_optionsGraphics.active = true;
		// Disabling this GameObject ends its OnGUI drawing and its running coroutines, so it is
		// the final step, after the sub-menu is enabled.
		gameObject.active = false;
	}
	
	public IEnumerator SoundMenu()
	{
		float f_fadeTime = default(float);
		f_fadeTime = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_fadeTime);
		go_optionsSound.active = true;
		gameObject.active = false;
	}
	
	public IEnumerator SettingsMenu()
	{
		float f_fadeTime = default(float);
		f_fadeTime = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_fadeTime);
		go_optionsSettings.active = true;
		gameObject.active = false;
	}
	
	public IEnumerator FacebookMenu()
	{
		float f_fadeTime = default(float);
		f_fadeTime = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_fadeTime);
		go_optionsFacebook.active = true;
		gameObject.active = false;
	}
	
	public IEnumerator Back()
	{
		float f_fadeTime = default(float);
		f_fadeTime = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_fadeTime);
		// DontRequireReceiver means nothing is reported if no component on this object implements
		// QuitMenu.
		this.gameObject.SendMessage("QuitMenu", SendMessageOptions.DontRequireReceiver);
	}
	
	public void Main()
	{
	}
}
