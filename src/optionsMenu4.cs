/*
 * Shows a full-screen options window with one on/off toggle pair for the Facebook setting.
 * OnEnable snapshots profile.b_facebookEnabled and selects the matching toggle. OK stores the On
 * flag, while Cancel restores the snapshot after the sound delay, and both then send QuitMenu to
 * this GameObject.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class optionsMenu4 : MonoBehaviour {

	int i_width;
	int i_height;

	bool b_menuEnabled = false;
	/// <summary>
	/// Value at enable time, written back by ButtonCancel.
	/// </summary>
	bool b_facebook;

	// * For Facebook toggling
	bool b_facebookOn = false;
	bool b_facebookOff = false;

	bool b_buttonClicked = false;

	public GUISkin skin;

	// * For hi-res visuals
	public Texture t_headerLowRes;      // * For the optionsSettings header image
	public Texture t_headerHiRes;     // * For the optionsSettings header image
	public Texture t_headerIconHiRes;     // * For the optionsSettings header icon

	public void OnEnable () {
		// Reset so exactly one of the pair is true after the branch below.
		b_facebookOn = b_facebookOff = false;

		i_width = Screen.width;
		i_height = Screen.height;

		// Save toggle things for accepting and cancelling the Facebook setting
		b_facebook = profile.b_facebookEnabled;

		if (profile.b_facebookEnabled == true){
			b_facebookOn = true;
		}else{

			b_facebookOff = true;
		}

	}
	
	public void OnGUI() {
		
		GUI.skin = skin;
		GUI2.Window(10, new Rect(0, 0, i_width, i_height),WindowFunction , string.Empty);
		GUI.BringWindowToFront(10);
		
	}
	
	public void WindowFunction(int windowID)  {

		// With profile.b_hiRes unset, the window stays empty.
		if (profile.b_hiRes){

			// Group of 550 by 800 centered on the screen size captured in OnEnable.
			GUI.BeginGroup(new Rect(i_width/2-275, i_height/2-400,550,800));
			GUI.Box (new Rect( 0,200,550,570 ),string.Empty,"boxGreen");
				
				Graphics.DrawTexture (new Rect(0 + 19,0 + 16,512,256), t_headerHiRes);	
				Graphics.DrawTexture (new Rect(0 + 151,0 - 20,248,230), t_headerIconHiRes);				

			GUI.Label (new Rect(0,200,550,65), dictionary.GetWord("M_OptionsSettings",profile.language, 2));	
			GUI.Label (new Rect(60,280,500,65), "Facebook","labelLeft");
				


			// Cleared so the following check sees only a click on this toggle.
			GUI.changed = false;
			b_facebookOff = GUI.Toggle( new Rect( 100,340,128,128 ),b_facebookOff,string.Empty,"toggleFacebookOff");
			if (GUI.changed){
				// Keeps the pair exclusive: the clicked toggle stays on even if it was already on,
				// and the other turns off.
				b_facebookOff = true;
				b_facebookOn = false;
				GUI.changed = false;
			}


			b_facebookOn = GUI.Toggle( new Rect( 322,340,128,128 ),b_facebookOn,string.Empty,"toggleFacebookOn");
			if (GUI.changed){
				b_facebookOn = true;
				b_facebookOff = false;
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

		// The Off flag is not stored; On alone decides the setting.
		profile.b_facebookEnabled = b_facebookOn;

		f_delay = 0f;

			// Waits the returned number of seconds before QuitMenu is sent.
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

		profile.b_facebookEnabled = b_facebook;

		
		gameObject.SendMessage("QuitMenu");
		yield return null;		
	}
	
}
