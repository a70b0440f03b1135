/*
 * Queues pop-up notices and shows them one at a time as a fading box in the upper right of the
 * screen. Each notice can have an icon and a sound, and a gold notice has an amount that counts
 * down while it is added to the player's money. Callers pass AddInfo a comma-separated string:
 * icon name, a mode number where -1 means gold, then the text or amount. Update starts ShowInfo
 * whenever the queue has entries and no notice is on screen. ShowInfo sets the fields that OnGUI
 * draws and the drift speed that Update applies. The component survives scene loads, so queued
 * notices carry over.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class showInfo : MonoBehaviour
{
	/// <summary>
	/// Pending notice strings, taken first in, first out by ShowInfo.
	/// </summary>
	UnityScript.Lang.Array s_infos = new UnityScript.Lang.Array();
	GameObject prof;
	profile properties;
	
	/// <summary>
	/// False while a notice is shown. ShowInfo clears it before its first yield, so the same Update
	/// call cannot start a second ShowInfo, and neither can any later frame.
	/// </summary>
	bool b_show = true;
	Texture t_infoIcon;
	string s_infoText;
	
	bool b_gui = false;
	public GUISkin skin;
	
	float f_guiAlpha;
	int i_guiFadeDirection;
	
	float f_yOffset;
	int i_ySpeed;
	
	bool b_active = true;
	
	string s_gold;
	/// <summary>
	/// -1 for a plain notice. It is 0 or more while a gold notice runs, and then OnGUI adds the
	/// gold word to the label.
	/// </summary>
	int i_gold;
	
	public void Start (){
		DontDestroyOnLoad (this);
		prof = GameObject.Find("profile");
		if (prof != null) properties = (profile) prof.GetComponent (typeof(profile)); // "profile" is inactive until a language is chosen
	}
	

	public void Update (){
		if (s_infos.length > 0 && b_show && b_active) StartCoroutine(ShowInfo());
		// Moves the notice while it fades out. ShowInfo sets the speed to 70 pixels per second and
		// resets the offset to zero afterwards.
		if (i_ySpeed > 0) f_yOffset += i_ySpeed * Time.deltaTime;
	}
	

	public void OnGUI (){
		int i_width;
		if (b_gui)
		{
			GUI.skin = skin;
			guiGlobal.SetAlpha(f_guiAlpha);
			if (i_guiFadeDirection == 1) f_guiAlpha = guiGlobal.Fade(i_guiFadeDirection, 1, f_guiAlpha, 0.5f);
			if (i_guiFadeDirection == -1) f_guiAlpha = guiGlobal.Fade(i_guiFadeDirection, 0, f_guiAlpha, 2.0f);
			
			// The group is anchored 820 pixels from the right edge. Inside it the icon sits at x
			// 700 and the box ends at x 690, so longer text grows leftwards. A 200-pixel label
			// gives a box that starts at 450 and is 240 wide.
			GUI.BeginGroup( new Rect(Screen.width - 820, 165 + f_yOffset, 800, 128) );
			{
				if (t_infoIcon != null) GUI.Label( new Rect(700, 0, 87, 87), t_infoIcon);
				if (i_gold >= 0)
				{
					// Width is measured with the gold word included so the box fits the combined
					// label. A width of zero draws nothing.
					i_width = (int) GUI.skin.GetStyle("labelUpgrade30Yellow").CalcSize( new GUIContent(s_gold + " " + s_infoText) ).x;
					if (i_width > 0)
					{
						GUI.Box (new Rect(690 - i_width - 40, 15, i_width + 40, 60), string.Empty, "frameBox");
						GUI.Label (new Rect(690 - i_width - 20, 28, i_width, 80), s_infoText + " " + s_gold, "labelUpgrade30Yellow");
					}
				}
				else
				{
					i_width = (int) GUI.skin.GetStyle("labelUpgrade30Yellow").CalcSize( new GUIContent(s_infoText) ).x;
					if (i_width > 0)
					{
						GUI.Box (new Rect(690 - i_width - 40, 15, i_width + 40, 60), string.Empty, "frameBox");
						GUI.Label (new Rect(690 - i_width - 20, 28, i_width, 80), s_infoText, "labelUpgrade30Yellow");
					}
				}
				
			}
		   GUI.EndGroup ();
		}
	}
	

	public void OnLevelWasLoaded (int ai_level){
		b_active = ai_level != 7;
		// Level 7 stops new notices from starting. Level 1 loads the localized gold word, so
		// s_gold stays unset until that level has loaded.
		if (ai_level == 1) s_gold = dictionary.GetWord("M_Gold", profile.language, 2);
	}
	

	public void AddInfo (string as_infoData){
		s_infos.Add( as_infoData );
	}
	

	public IEnumerator ShowInfo (){
		string[] s_temp;
		string s_data;
		string s_sound;
		string s_funNames;
		int i_duration;
		int i_goldPart;
		int i_times;
		s_data = (string) s_infos.Shift();
		s_temp = s_data.Split( new char[]{","[0]} );
		// A mode field of -1 marks a gold notice (i_gold 0), and any other value marks a plain one
		// (i_gold -1). This is set before the GUI is enabled, so the first OnGUI pass picks the
		// right layout.
		i_gold = int.Parse( s_temp[1] ) != -1 ? -1 : 0;
		b_show = false;
		if (s_temp[0] != string.Empty)
		{
			t_infoIcon = (Texture) Resources.Load("Icons/" + s_temp[0]);
			
			// Only the gold and rainbow icons have a sound. Every other case, including unknown
			// icon names, plays nothing here.
			switch (s_temp[0])
			{
				case "GoldMenu_icon": s_sound = "Money_1"; break;
				case "BlacksmithReady_icon": s_sound = string.Empty; break;
				case "Derby1_icon": s_sound = string.Empty; break;
				case "Derby2_icon": s_sound = string.Empty; break;
				case "Derby3_icon": s_sound = string.Empty; break;
				case "Derby4_icon": s_sound = string.Empty; break;
				case "Derby5_icon": s_sound = string.Empty; break;
				case "Derby6_icon": s_sound = string.Empty; break;
				case "Derby7_icon": s_sound = string.Empty; break;
				case "Derby8_icon": s_sound = string.Empty; break;
				case "Derby9_icon": s_sound = string.Empty; break;
				case "Derby10_icon": s_sound = string.Empty; break;
				case "Quest_icon": s_sound = string.Empty; break;
				case "Foundstone": s_sound = string.Empty; break;
				case "StoryBook_icon": s_sound = string.Empty; break;
				case "RecipeBook_icon": s_sound = string.Empty; break;
				case "Grown-up_icon": s_sound = string.Empty; break;
				case "Recovery_icon": s_sound = string.Empty; break;
				case "Illness_icon": s_sound = string.Empty; break;
				case "Rainbow_icon": s_sound = "Money_1"; break;
				case "Potion01_icon": s_sound = string.Empty; break;
				case "Potion02_icon": s_sound = string.Empty; break;
				case "Potion03_icon": s_sound = string.Empty; break;
				case "Potion04_icon": s_sound = string.Empty; break;
				case "Elixir_icon": s_sound = string.Empty; break;
				case "Drug01_icon": s_sound = string.Empty; break;
				case "Drug02_icon": s_sound = string.Empty; break;
				case "Drug03_icon": s_sound = string.Empty; break;
				case "Drug04_icon": s_sound = string.Empty; break;
				case "Immune_icon": s_sound = string.Empty; break;
				case "AutoSave_icon": s_sound = string.Empty; break;
				// Joins fields 2 onwards with commas and sends them to the profile object. It then
				// blanks field 2, which leaves the notice text empty.
				case "ShowCompletedQuestGift":
					{
						s_sound = string.Empty;
						s_funNames = s_temp[2];
						for (int i_idx = 3; i_idx < s_temp.Length; i_idx++)
						{
							s_funNames += ", " + s_temp[i_idx];
						}
						GameObject.Find("profile").SendMessage("ShowCompletedQuestGift", s_funNames);
						s_temp[2] = string.Empty;
					}
					break;
				case "ShowCompletedDerbyGift": s_sound = string.Empty; break;
				case "Herb01_icon_off": s_sound = string.Empty; break;
				case "Herb02_icon_off": s_sound = string.Empty; break;
				case "Herb03_icon_off": s_sound = string.Empty; break;
				case "Herb04_icon_off": s_sound = string.Empty; break;
				case "Herb05_icon_off": s_sound = string.Empty; break;
				case "Herb06_icon_off": s_sound = string.Empty; break;
				case "Herb07_icon_off": s_sound = string.Empty; break;
				case "Herb08_icon_off": s_sound = string.Empty; break;
				case "Herb09_icon_off": s_sound = string.Empty; break;
				case "Metal01_icon_off": s_sound = string.Empty; break;
				case "Metal02_icon_off": s_sound = string.Empty; break;
				case "Metal03_icon_off": s_sound = string.Empty; break;
				case "Metal04_icon_off": s_sound = string.Empty; break;
				case "Metal05_icon_off": s_sound = string.Empty; break;
				case "Metal06_icon_off": s_sound = string.Empty; break;
				case "Metal07_icon_off": s_sound = string.Empty; break;
				case "Metal08_icon_off": s_sound = string.Empty; break;
				case "Metal09_icon_off": s_sound = string.Empty; break;
				default: s_sound = string.Empty; break;
			}
			
			if (s_sound != string.Empty)
			{
				audio.clip = (AudioClip) Resources.Load("Sound/" + s_sound);
				audio.volume = profile.f_soundVolume;
				audio.Play();
			}
		}
		else t_infoIcon = null;
		// Any duration other than -1 only selects the plain mode. How long a plain notice stays is
		// set by the fixed waits below.
		i_duration = int.Parse( s_temp[1] );
		s_infoText = s_temp[2];
		b_gui = true;
		i_guiFadeDirection = 1;
		yield return new WaitForSeconds(2);
		if (i_duration == -1)
		{
			// Field 2 is the amount, paid out in ten equal parts, one per play of the current
			// clip, with the remainder of the integer division paid at the end. For example, 125
			// gives parts of 12, leaves 5 shown after the loop, and then pays the final 5.
			i_gold = int.Parse( s_temp[2] );
			i_goldPart = i_gold / 10;
			i_times = 10;
			while (i_times > 0)
			{
				i_times -= 1;
				i_gold -= i_goldPart;
				profile.money += i_goldPart;
				s_infoText = string.Empty + i_gold;
				audio.Play();
				yield return new WaitForSeconds(audio.clip.length);
			}
			profile.money += i_gold;
			i_gold = 0;
			s_infoText = "0";
			yield return new WaitForSeconds(0.2f);
		}
		// Fades out while drifting for two seconds, then resets so the next queued notice can
		// start.
		i_guiFadeDirection = -1;
		i_ySpeed = 70;
		yield return new WaitForSeconds(2);
		i_ySpeed = 0;
		f_yOffset = 0;
		b_show = true;
		b_gui = false;
	}
}
