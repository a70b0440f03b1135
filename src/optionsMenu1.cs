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
	private int f_quality;
	
	public optionsMenu1()
	{
		b_menuEnabled = false;
	}
	
	public void OnEnable()
	{
		// Kept so Cancel can put the level back.
		this.e_qualitySave = QualitySettings.currentLevel;
		// The level is matched by its enum name; a name outside the six listed leaves f_quality at
		// its default of 0, the Fastest position.
		string str = Enum.GetName(typeof(QualityLevel), QualitySettings.currentLevel);
		if (str == "Fastest")
		{
			this.f_quality = 0;
		}
		else if (str == "Fast")
		{
			this.f_quality = 1;
		}
		else if (str == "Simple")
		{
			this.f_quality = 2;
		}
		else if (str == "Good")
		{
			this.f_quality = 3;
		}
		else if (str == "Beautiful")
		{
			this.f_quality = 4;
		}
		else if (str == "Fantastic")
		{
			this.f_quality = 5;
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
			GUI.BeginGroup(new Rect(checked((Screen.width / 2) - 275), checked((Screen.height / 2) - 400), checked((int)550), checked((int)800)));
			GUI.Box(new Rect(checked((int)0), checked((int)200), checked((int)550), checked((int)570)), string.Empty, "boxGreen");
			Graphics.DrawTexture(new Rect(checked((int)19), checked((int)16), checked((int)512), checked((int)256)), this.t_headerHiRes);
			Graphics.DrawTexture(new Rect(checked((int)150 + 1), (int)-20, checked((int)248), checked((int)230)), this.t_headerIconHiRes);
			GUI.Label(new Rect(checked((int)0), checked((int)200), checked((int)550), checked((int)65)), dictionary.GetWord("M_OptionsVisuals", profile.language, 2));
			GUI.Label(new Rect(checked((int)60), checked((int)200 + 80), checked((int)500), checked((int)65)), dictionary.GetWord("M_OptionsQuality", profile.language, 2), "labelLeft");
			// The slider returns a float that the int cast truncates, so a drag to 3.8 stores 3
			// and the thumb snaps back to 3 on the next frame; only the far right end reaches 5.
			this.f_quality = checked((int)GUI.HorizontalSlider(new Rect(checked((int)40), checked((int)200 + 130), checked((int)470), checked((int)128)), this.f_quality, 0, 5, "hSlider", "thumbQuality"));
			GUI.Label(new Rect(checked((int)60), checked((int)200 + 260), checked((int)500), checked((int)65)), dictionary.GetWord("M_OptionsBrightness", profile.language, 2), "labelLeft");
			// This writes the shared brightness on every GUI call, so the change shows before OK
			// and is undone only by Cancel.
			profile.f_brightness = GUI.HorizontalSlider(new Rect(checked((int)40), checked((int)200 + 310), checked((int)470), checked((int)128)), profile.f_brightness, 0.0f, 1f, "hSlider", "thumbBrightness");
			// OK is drawn at x 354 and Cancel at x 132, both 64 pixels square at y 665, near the
			// bottom of the 570-high box.
			if (GUI.Button(new Rect(checked((int)360 - 6), checked((int)200 + 465), checked((int)64), checked((int)64)), string.Empty, "buttonOK"))
			{
				StartCoroutine(ButtonOK());
			}
			if (GUI.Button(new Rect(checked((int)120 + 12), checked((int)200 + 465), checked((int)64), checked((int)64)), string.Empty, "buttonCancel"))
			{
				StartCoroutine(ButtonCancel());
			}
			GUI.EndGroup();
		}
	}
	
	public IEnumerator ButtonOK()
	{
		float f_fadeTime = default(float);
		// f_quality is already an int, so parseInt yields the same index; a value outside 0 to 5
		// falls through every branch and leaves the level unchanged.
		int num = checked((int)UnityBuiltins.parseInt(this.f_quality));
		if (num == 0)
		{
			QualitySettings.currentLevel = QualityLevel.Fastest;
		}
		else if (num == 1)
		{
			QualitySettings.currentLevel = QualityLevel.Fast;
		}
		else if (num == 2)
		{
			QualitySettings.currentLevel = QualityLevel.Simple;
		}
		else if (num == 3)
		{
			QualitySettings.currentLevel = QualityLevel.Good;
		}
		else if (num == 4)
		{
			QualitySettings.currentLevel = QualityLevel.Beautiful;
		}
		else if (num == 5)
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
