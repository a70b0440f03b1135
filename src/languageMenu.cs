/*
 * Draws a fading language picker with four icon buttons. After a choice it waits for the click
 * sound, stores the language, activates the menu and profile objects, and deactivates itself. It
 * then sends Init with the chosen language to the dictionary object.
 */
using UnityEngine;
using System.Collections; 

public class languageMenu : MonoBehaviour 
{
	public GameObject go_menu; 
	public GameObject prof; 
	profile properties; 

	int i_width;
	int i_height;
	int i_groupWidth;	
	float f_alpha;
	public Texture t_background;
	public GUISkin gui_skin;
	public GameObject go_dictionary;
	public GameObject go_musicCenter;
	// Use this for initialization
	public void Start () 
	{
		properties = (profile)prof.GetComponent(typeof(profile));
		i_width = Screen.width;
		i_height = Screen.height;		
		// Four 128-pixel buttons with 128-pixel gaps between them, 896 pixels in all, placed at x
		// = 0, 256, 512 and 768 and centered horizontally.
		i_groupWidth = 128*4+128*3;
	}  
	public void OnGUI()
	{
		GUI.skin = gui_skin;
		
		// Nothing is drawn unless b_hiRes is set.
		if(profile.b_hiRes)
		{    
			
		guiGlobal.SetAlpha(f_alpha);
		// f_alpha is advanced each GUI call, so the background and buttons fade in.
		f_alpha = guiGlobal.Fade(1,1,f_alpha,2);
		
		GUI.DrawTexture(new Rect(0,0,i_width,i_height),t_background);
		
		
		GUI.BeginGroup (new Rect (((Screen.width)-i_groupWidth)/2, Screen.height*0.65f, i_groupWidth,128) );
			
			if(GUI.Button(new Rect(0,0,128,128),string.Empty,"english"))
			{
				StartCoroutine(SelectLanguage("english"));
			}
			if(GUI.Button(new Rect(128*2,0,128,128),string.Empty,"french"))
			{
				StartCoroutine(SelectLanguage("french"));
			}
			if(GUI.Button(new Rect(128*4,0,128,128),string.Empty,"espanol"))
			{
				StartCoroutine(SelectLanguage("spanish"));
			}
			if(GUI.Button(new Rect(128*6,0,128,128),string.Empty,"german"))
			{
				StartCoroutine(SelectLanguage("german"));
			}
		GUI.EndGroup();
		
		}
	}
	
	
	public void OnEnable()
	{
		go_musicCenter.active = true;	
	}
	
	public IEnumerator SelectLanguage(string as_language)
	{
	    // The wait lasts as long as the delay PlayAudioClip returns.
	    float f_delay = profile.PlayAudioClip("Button",transform.position,profile.f_soundVolume);
		
		yield return new WaitForSeconds(f_delay);
		
		profile.language = as_language;
		
		go_menu.active = true;
		prof.active = true;
		
		gameObject.active = false;
		
		go_dictionary.SendMessage("Init",as_language);
		
		yield break;
	}
	
	
}
