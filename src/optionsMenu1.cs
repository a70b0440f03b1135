/*
 * Lets the player pick a quality level and a brightness, applying brightness live and quality only
 * on confirm. OnEnable (each visit) records the current quality level and brightness, and turns the level name
 * into a slider index from 0 to 5. The brightness slider writes straight into
 * profile.f_brightness, and OnGUI pushes that value into the ambient light whenever the GUI
 * reports a change. OK maps the index back to a QualityLevel and Cancel restores both saved
 * values. Each plays the button click and waits for it before sending QuitMenu.
 */
using System;
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[Serializable]
public class optionsMenu1 : MonoBehaviour
{
	private bool b_menuEnabled;
	private float f_brightnessSave;
	private QualityLevel e_qualitySave;
	public GUISkin skin;
	public Texture t_headerLowRes;
	public Texture t_headerHiRes;
	public Texture t_headerIconHiRes;
	private int i_quality;
	
	public optionsMenu1()
	{
		b_menuEnabled = false;
	}
	
	public void OnEnable()
	{
		// Kept so Cancel can put the level back.
		this.e_qualitySave = QualitySettings.currentLevel;
		// The level is matched by its enum name; a name outside the six listed leaves i_quality at
		// its default of 0, the Fastest position.
		string s_levelName = Enum.GetName(typeof(QualityLevel), QualitySettings.currentLevel);
		if (s_levelName == "Fastest")
		{
			this.i_quality = 0;
		}
		else if (s_levelName == "Fast")
		{
			this.i_quality = 1;
		}
		else if (s_levelName == "Simple")
		{
			this.i_quality = 2;
		}
		else if (s_levelName == "Good")
		{
			this.i_quality = 3;
		}
		else if (s_levelName == "Beautiful")
		{
			this.i_quality = 4;
		}
		else if (s_levelName == "Fantastic")
		{
			this.i_quality = 5;
		}
		this.f_brightnessSave = profile.f_brightness;
	}
	
	public void OnGUI()
	{
		GUI.skin = this.skin;
		GUI2.Window(10, new Rect(0, 0, Screen.width, Screen.height), new GUI.WindowFunction(WindowFunction), string.Empty);
		GUI.BringWindowToFront(10);
		if (GUI.changed)
		{
			// All four channels get the same value, so a brightness of 0.5 gives an ambient light
			// of (0.5, 0.5, 0.5, 0.5).
			RenderSettings.ambientLight = new Color(profile.f_brightness, profile.f_brightness, profile.f_brightness, profile.f_brightness);
		}
	}
	
	public void WindowFunction(int windowID)
	{
		if (profile.b_hiRes)
		{
			GUI.BeginGroup(new Rect(checked((Screen.width / 2) - 275), checked((Screen.height / 2) - 400), 550, 800));
			GUI.Box(new Rect(0, 200, 550, 570), string.Empty, "boxGreen");
			Graphics.DrawTexture(new Rect(19, 16, 512, 256), this.t_headerHiRes);
			Graphics.DrawTexture(new Rect(150 + 1, -20, 248, 230), this.t_headerIconHiRes);
			GUI.Label(new Rect(0, 200, 550, 65), dictionary.GetWord("M_OptionsVisuals", profile.language, 2));
			GUI.Label(new Rect(60, 200 + 80, 500, 65), dictionary.GetWord("M_OptionsQuality", profile.language, 2), "labelLeft");
			// The slider returns a float that the int cast truncates, so a drag to 3.8 stores 3
			// and the thumb snaps back to 3 on the next frame; only the far right end reaches 5.
			this.i_quality = checked((int)GUI.HorizontalSlider(new Rect(40, 200 + 130, 470, 128), this.i_quality, 0, 5, "hSlider", "thumbQuality"));
			GUI.Label(new Rect(60, 200 + 260, 500, 65), dictionary.GetWord("M_OptionsBrightness", profile.language, 2), "labelLeft");
			// This writes the shared brightness on every GUI call, so the change shows before OK
			// and is undone only by Cancel.
			profile.f_brightness = GUI.HorizontalSlider(new Rect(40, 200 + 310, 470, 128), profile.f_brightness, 0.0f, 1f, "hSlider", "thumbBrightness");
			// OK is drawn at x 354 and Cancel at x 132, both 64 pixels square at y 665, near the
			// bottom of the 570-high box.
			if (GUI.Button(new Rect(360 - 6, 200 + 465, 64, 64), string.Empty, "buttonOK"))
			{
				StartCoroutine(ButtonOK());
			}
			if (GUI.Button(new Rect(120 + 12, 200 + 465, 64, 64), string.Empty, "buttonCancel"))
			{
				StartCoroutine(ButtonCancel());
			}
			GUI.EndGroup();
		}
	}
	
	public IEnumerator ButtonOK()
	{
		float f_fadeTime = default(float);
		// i_quality is already an int, so parseInt yields the same index; a value outside 0 to 5
		// falls through every branch and leaves the level unchanged.
		int i_level = UnityBuiltins.parseInt(this.i_quality);
		if (i_level == 0)
		{
			QualitySettings.currentLevel = QualityLevel.Fastest;
		}
		else if (i_level == 1)
		{
			QualitySettings.currentLevel = QualityLevel.Fast;
		}
		else if (i_level == 2)
		{
			QualitySettings.currentLevel = QualityLevel.Simple;
		}
		else if (i_level == 3)
		{
			QualitySettings.currentLevel = QualityLevel.Good;
		}
		else if (i_level == 4)
		{
			QualitySettings.currentLevel = QualityLevel.Beautiful;
		}
		else if (i_level == 5)
		{
			QualitySettings.currentLevel = QualityLevel.Fantastic;
		}
		// The quality change is applied before the click plays, so the new level is already in
		// effect during the wait.
		f_fadeTime = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_fadeTime);
		// This call has no DontRequireReceiver, so Unity reports an error if nothing on this
		// object handles QuitMenu.
		this.gameObject.SendMessage("QuitMenu");
	}
	
	public IEnumerator ButtonCancel()
	{
		float f_fadeTime = default(float);
		f_fadeTime = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_fadeTime);
		// Restoring happens after the wait, so the trial settings stay in place until the click's
		// time has passed.
		QualitySettings.currentLevel = e_qualitySave;
		profile.f_brightness = this.f_brightnessSave;
		RenderSettings.ambientLight = new Color(profile.f_brightness, profile.f_brightness, profile.f_brightness, profile.f_brightness);
		this.gameObject.SendMessage("QuitMenu");
	}
	
	public void Main()
	{
	}
}
