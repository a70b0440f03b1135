/*
 * Shows a full-screen options window for turning the tutorial and autosave on or off. OnEnable
 * snapshots both profile settings and selects one toggle of each on/off pair. WindowFunction runs
 * on every OnGUI pass and keeps each pair exclusive. OK writes the chosen pair values to profile,
 * Cancel writes the snapshots back, and both then play the button sound and send QuitMenu to this
 * GameObject.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class optionsMenu3 : MonoBehaviour {

	int i_width;
	int i_height;

	bool b_menuEnabled = false;
	/// <summary>
	/// Snapshots taken in OnEnable, which ButtonCancel writes back to profile.
	/// </summary>
	bool b_autoSaveSave;
	bool b_tutorial;


	// * For autosave and tutorial toggling
	bool b_autoSaveOn = false;
	bool b_autoSaveOff = false;
	bool b_tutorialOn = false;
	bool b_tutorialOff = false;

	bool b_buttonClicked = false;

	public GUISkin skin;

	// * For hi-res visuals
	public Texture t_headerLowRes;      // * For the optionsSettings header image
	public Texture t_headerHiRes;     // * For the optionsSettings header image
	public Texture t_headerIconHiRes;     // * For the optionsSettings header icon

	public void OnEnable () {
		// Clears both pairs so that, after the branches below, exactly one flag in each pair is
		// true.
		b_autoSaveOn = b_autoSaveOff = b_tutorialOn = b_tutorialOff = false;

		// The screen size is read once per enable, so the window and centered group keep these
		// values until the menu is enabled again.
		i_width = Screen.width;
		i_height = Screen.height;

		// Save toggle things for accepting and cancelling the autosave setting
		b_autoSaveSave = profile.b_autoSave;
		if (profile.b_autoSave == true){
			b_autoSaveOn = true;
		}else{
			b_autoSaveOff = true;
		}
		
		// Save toggle things for accepting and cancelling the tutorial setting
		b_tutorial = profile.b_tutorial;
		if (profile.b_tutorial == true){
			b_tutorialOn = true;
		}else{
			b_tutorialOff = true;
		}

	}
	
	public void OnGUI() {
		
		GUI.skin = skin;
		GUI2.Window(10, new Rect(0, 0, i_width, i_height),WindowFunction , string.Empty);
		GUI.BringWindowToFront(10);
		
	}
	
	public void WindowFunction(int windowID)  {

		// Nothing is drawn inside the window unless profile.b_hiRes is set.
		if (profile.b_hiRes){

			// Centers a 550 by 800 group, so on a 1024 by 768 screen it starts at 237, -16 and
			// every rect below is relative to that corner.
			GUI.BeginGroup(new Rect(i_width/2-275, i_height/2-400,550,800));
			GUI.Box (new Rect( 0,200,550,570 ),string.Empty,"boxGreen");
				
				Graphics.DrawTexture (new Rect(0 + 19,0 + 16,512,256), t_headerHiRes);	
				Graphics.DrawTexture (new Rect(0 + 151,0 - 20,248,230), t_headerIconHiRes);				

			GUI.Label (new Rect(0,200,550,65), dictionary.GetWord("M_OptionsSettings",profile.language, 2));	
			
			GUI.Label (new Rect(60,280,500,65), dictionary.GetWord("M_OptionsTutorial", profile.language, 2),"labelLeft");
				
			// Cleared so the check below reacts only to this toggle; each later check resets it
			// for the next control.
			GUI.changed = false;
			b_tutorialOff = GUI.Toggle( new Rect( 100,340,128,128 ),b_tutorialOff,string.Empty,"toggleTutorialOff");
			if (GUI.changed){
				// Forcing true makes the pair act as radio buttons: clicking the selected toggle
				// cannot deselect it, and its partner is cleared.
				b_tutorialOff = true;
				b_tutorialOn = false;
				GUI.changed = false;
			}


			b_tutorialOn = GUI.Toggle( new Rect( 322,340,128,128 ),b_tutorialOn,string.Empty,"toggleTutorialOn");
			if (GUI.changed){
				b_tutorialOn = true;
				b_tutorialOff = false;
				GUI.changed = false;
			}
			
			GUI.Label (new Rect(60,460,500,65), dictionary.GetWord("M_OptionsAutoSave", profile.language, 2),"labelLeft");
				
			b_autoSaveOff = GUI.Toggle( new Rect( 100,520,128,128 ),b_autoSaveOff,string.Empty,"toggleAutoSaveOff");
			if (GUI.changed){
				b_autoSaveOff = true;
				b_autoSaveOn = false;
				GUI.changed = false;
			}


			b_autoSaveOn = GUI.Toggle( new Rect( 322,520,128,128 ),b_autoSaveOn,string.Empty,"toggleAutoSaveOn");
			if (GUI.changed){
				b_autoSaveOn = true;
				b_autoSaveOff = false;
				GUI.changed = false;
			}
			
			if (GUI.Button (new Rect(354,665,64,64),string.Empty,"buttonOK"))
				StartCoroutine(ButtonOK ());
			
			if (GUI.Button (new Rect(132,665,64,64),string.Empty,"buttonCancel"))
				StartCoroutine(ButtonCancel ());
			
			GUI.EndGroup();
			
		}
		
		
	}

	public IEnumerator ButtonOK(){
		float f_delay;

		// Only the On flags are stored; the Off flags exist to draw the second toggle of each
		// pair.
		profile.b_autoSave = b_autoSaveOn;
		profile.b_tutorial = b_tutorialOn;

		f_delay = 0f;

			// The returned value is used as seconds to wait before QuitMenu is sent.
			f_delay = profile.PlayAudioClip ("Button",transform.position,profile.f_soundVolume);
			yield return new WaitForSeconds(f_delay);
		
		gameObject.SendMessage("QuitMenu");
		yield return null;		
	}


	public IEnumerator ButtonCancel(){

		float f_delay;

		f_delay = 0f;

			f_delay = profile.PlayAudioClip("Button",transform.position,profile.f_soundVolume);
			yield return new WaitForSeconds(f_delay);

		// Unlike ButtonOK, the profile is written only after the wait.
		profile.b_autoSave = b_autoSaveSave;
		profile.b_tutorial = b_tutorial;

		
		gameObject.SendMessage("QuitMenu");
		yield return null;		
	}
	
}
