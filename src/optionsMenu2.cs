/*
 * Lets the player set music and effects volume with two sliders that write directly into profile's
 * shared volume values. OnEnable (each visit) records the screen size used for centring and the volumes as they
 * were on entry. While the screen is open, any GUI change pushes the effects volume onto every
 * object tagged SoundFX; the music value is only stored here. OK keeps the new values and Cancel
 * restores the saved ones, each after playing the button click and waiting for it, then sends
 * QuitMenu.
 */
using System;
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[Serializable]
public class optionsMenu2 : MonoBehaviour
{
	private bool b_menuEnabled;
	private int i_width;
	private int i_height;
	private float f_musicVolumeSave;
	private float f_soundVolumeSave;
	public GUISkin skin;
	public Texture t_headerLowRes;
	public Texture t_headerHiRes;
	public Texture t_headerIconHiRes;
	
	public optionsMenu2()
	{
		b_menuEnabled = false;
	}
	
	public void OnEnable()
	{
		// The window and group are laid out from this size, captured on entry, not from Screen on each
		// call.
		this.i_width = Screen.width;
		this.i_height = Screen.height;
		this.f_musicVolumeSave = profile.f_musicVolume;
		this.f_soundVolumeSave = profile.f_soundVolume;
	}
	
	public void OnGUI()
	{
		GUI.skin = skin;
		GUI2.Window(10, new Rect(0, 0, i_width, i_height), new GUI.WindowFunction(WindowFunction), string.Empty);
		GUI.BringWindowToFront(10);
		if (GUI.changed)
		{
			// Any change, including a drag of the music slider, reapplies the effects volume to
			// all tagged objects.
			SetFXVolume("SoundFX", profile.f_soundVolume);
		}
	}
	
	public void WindowFunction(int windowID)
	{
		if (profile.b_hiRes)
		{
			// With a cached size of 800 by 600, the group starts at (125, -100).
			GUI.BeginGroup(new Rect(checked((i_width / 2) - 275), checked((i_height / 2) - 400), 550, 800));
			GUI.Box(new Rect(0, 200, 550, 570), string.Empty, "boxGreen");
			Graphics.DrawTexture(new Rect(19, 16, 512, 256), this.t_headerHiRes);
			Graphics.DrawTexture(new Rect(150 + 1, -20, 248, 230), this.t_headerIconHiRes);
			GUI.Label(new Rect(0, 200, 550, 65), dictionary.GetWord("M_OptionsSound", profile.language, 2));
			GUI.Label(new Rect(60, 200 + 80, 500, 65), dictionary.GetWord("M_OptionsMusic", profile.language, 2), "labelLeft");
			profile.f_musicVolume = GUI.HorizontalSlider(new Rect(40, 200 + 130, 470, 128), profile.f_musicVolume, 0.0f, 1f, "hSlider", "thumbMusic");
			GUI.Label(new Rect(60, 200 + 260, 500, 65), dictionary.GetWord("M_OptionsSoundFX", profile.language, 2), "labelLeft");
			// ButtonOK and ButtonCancel read the click volume from this value, so the click plays
			// at the newly chosen level.
			profile.f_soundVolume = GUI.HorizontalSlider(new Rect(40, 200 + 310, 470, 128), profile.f_soundVolume, 0.0f, 1f, "hSlider", "thumbSound");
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
	
	/// <summary>
	/// FindGameObjectsWithTag throws if as_type is not a tag defined in the project, and with no
	/// tagged objects the loop does nothing. Each found object needs an AudioSource, because
	/// go_object.audio is dereferenced directly.
	/// </summary>
	public void SetFXVolume(string as_type, float af_volume)
	{
		GameObject[] a_objects = null;
		a_objects = GameObject.FindGameObjectsWithTag(as_type);
		foreach (GameObject go_object in a_objects)
		{
			go_object.audio.volume = af_volume;
		}
	}
	
	public IEnumerator ButtonOK()
	{
		float f_fadeTime = default(float);
		f_fadeTime = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_fadeTime);
		this.gameObject.SendMessage("QuitMenu");
	}
	
	public IEnumerator ButtonCancel()
	{
		float f_fadeTime = default(float);
		f_fadeTime = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_fadeTime);
		// Restoring happens after the click wait, so the click itself plays at the trial effects
		// volume.
		profile.f_musicVolume = this.f_musicVolumeSave;
		profile.f_soundVolume = this.f_soundVolumeSave;
		SetFXVolume("SoundFX", profile.f_soundVolume);
		this.gameObject.SendMessage("QuitMenu");
	}
	
	public void Main()
	{
	}
}
