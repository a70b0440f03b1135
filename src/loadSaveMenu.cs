/*
 * Draws a full-screen list of five save slots (0 to 4) read from PlayerPrefs. It acts as a load
 * menu when the object is named "LoadMenu" and as a save menu when named "SaveMenu". Clicking a
 * slot starts the Button coroutine, which locks the buttons, plays a click sound and waits for it,
 * then stores the slot index and sets b_clicked. The next OnGUI pass then calls profile.LoadGame
 * or SaveGame for that slot. Under a parent named "CharacterMenu", a click starts a new game
 * instead and never loads or saves.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class loadSaveMenu : MonoBehaviour {

	private GameObject prof;
	private profile properties;
	private bool b_loadSave = false;
	private string s_headerLabel;
	private int i_loadSaveIdx;
	private bool b_newGame = false;
	private bool b_buttonsEnabled = true;
	private Texture t_headerIcon;
	private bool b_clicked = false;
	
	public GUISkin skin;
	
	public Texture t_background;
	public Texture t_headerHiRes;
	
	public Texture t_loadHeaderIconHiRes;
	public Texture t_saveHeaderIconHiRes;
	
	public Texture t_girl;
	public Texture t_boy;

	public void Start()
	{
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		// 5 is one past the last slot, so OnGUI's i_loadSaveIdx < 5 test reads it as "no slot
		// chosen".
		i_loadSaveIdx = 5;
		if (this.name == "LoadMenu")
		{
			b_loadSave = true;
			s_headerLabel = dictionary.GetWord("M_LoadGame", profile.language, 2);
		}
			
		if (this.name == "SaveMenu")
		{
			b_loadSave = false;
			s_headerLabel = dictionary.GetWord("M_SaveGame", profile.language, 2);
		}
		
		// If the name matched neither menu, b_loadSave stays false and the save icon is used.
		t_headerIcon = b_loadSave ? t_loadHeaderIconHiRes : t_saveHeaderIconHiRes;
	}
	
	public void OnGUI()
	{
		GUI.skin = skin;
		
		GUI2.Window(10, new Rect(0, 0, Screen.width, Screen.height), WindowFunction, string.Empty, "windowEmpty");
		GUI.BringWindowToFront(10);
		
		// This acts only after Button has waited out the click sound and stored a real slot. The
		// index is set back to 5 afterwards so the same call is not repeated on the next OnGUI
		// pass.
		if (b_clicked && i_loadSaveIdx < 5 && !b_newGame)
		{
			if (b_loadSave)
			{
					properties.LoadGame(i_loadSaveIdx);
				
					i_loadSaveIdx = 5;
			}
			else
			{
				properties.SaveGame(i_loadSaveIdx);
				i_loadSaveIdx = 5;
				// After saving, the parent menu is shown again and this one hidden. The load
				// branch switches no objects.
				transform.parent.gameObject.active = true;
				gameObject.active = false;
			}
		}
	}
	
	

	
	public void OnEnable ()
	{
		// Button turns the slot buttons off on click, so they are turned back on each time the
		// menu is shown.
		b_buttonsEnabled = true;
	}
	
	public void WindowFunction(int windowID) {	// draw menu
		
		int i_seconds, i_hours, i_minutes;
		string s_date, s_label, s_time, s_character;
		Texture t_character = null;
		
		if (profile.b_hiRes)
		{
			if (profile.currentBuilding == string.Empty)
				Graphics.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), t_background);
			
			GUI.BeginGroup(new Rect(Screen.width/2 - 275, Screen.height/2 - 400, 550, 800));			
			GUI.Box(new Rect(0, 200, 550, 525), string.Empty, "boxGreen");
			Graphics.DrawTexture(new Rect(19, 16, 512, 256), t_headerHiRes);
			Graphics.DrawTexture(new Rect(151, -20, 248, 230), t_headerIcon);
			
			GUI.Label(new Rect(0, 200, 550, 65), s_headerLabel);
			for (var i = 0; i <= 4; i++)
			{
				// Play time is stored in seconds and split into hours and minutes, with leftover
				// seconds dropped: 7384 gives 2 hours, 184 remaining, 3 minutes.
				i_seconds = PlayerPrefs.GetInt("i_seconds" + i);
				i_hours = i_seconds/3600;
				i_seconds = i_seconds - i_hours*3600;
				i_minutes = i_seconds/60;
				
				s_date = PlayerPrefs.GetString("date" + i);
				// An empty date marks an unused slot.
				if (s_date == string.Empty)
					s_label = dictionary.GetWord("M_Empty", profile.language, 2);
				else
				{				
					// Prefixing "0" and keeping the last two characters zero-pads the value: 2
					// becomes "02", and 12 becomes "012", then "12".
					s_time = "0" + i_hours;
					s_time = s_time.Substring(s_time.Length - 2, 2);
					s_label = s_time + ":";
					s_time = "0" + i_minutes;
					s_time = s_time.Substring(s_time.Length - 2, 2);
					s_label += s_time;
					
					s_character = PlayerPrefs.GetString("s_character"+i);
					// Any stored value other than "Girl" shows the boy icon.
					t_character = s_character == "Girl" ? t_girl : t_boy;
					
					GUI.Label(new Rect(94, 290 + i*80, 64, 64), t_character, "buttonEmpty");	
				}
				// The save menu enables only empty slots and the load menu only filled ones. Every
				// slot stays disabled while a click is being handled.
				GUI.enabled = b_buttonsEnabled && ((!b_loadSave && s_date == string.Empty) || (b_loadSave && s_date != string.Empty));
				if (GUI.Button(new Rect(10, 290 + i * 80, 530, 70), s_label, "buttonEmpty"))				
					StartCoroutine(Button(i));
				
				// Reset so that controls drawn later are not greyed out.
				GUI.enabled = true;
			}	
			GUI.EndGroup();
		}	
	}
	
	public IEnumerator Button(int ai_idx)
	{
		float f_time;
		b_buttonsEnabled = false;
		// Other components on this object receive SetEscape(false); the call does not fail if none
		// listens.
		gameObject.SendMessage("SetEscape", false, SendMessageOptions.DontRequireReceiver);
		f_time = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		// PlayAudioClip returns the wait time, so the sound plays before the menu acts.
		yield return new WaitForSeconds(f_time);		
			
		// In character selection, the slot becomes the current save index and a new game starts.
		// b_newGame then keeps OnGUI from also loading or saving.
		if (transform.parent.name == "CharacterMenu")
		{
			properties.i_currentSaveIdx = ai_idx;
			b_newGame = true;
			properties.NewGame();
		}
		i_loadSaveIdx = ai_idx;
		b_clicked = true;
	}
}
