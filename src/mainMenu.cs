/*
 * Shows the main menu, with a strip of clouds drifting over a background and Continue, New Game
 * and Load Game buttons. Start makes one Cloud per 256-pixel column of the screen width, plus one.
 * In hi-res mode, each OnGUI call moves every cloud left and wraps it back to the right. Continue
 * and Load Game need a saved date for the slot stored in PlayerPrefs "i_currentSaveIdx", and both
 * are disabled in demo mode. Each button starts a coroutine that waits for the click sound before
 * it loads, switches to the title sequence or opens the load menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class mainMenu : MonoBehaviour {

	public GameObject prof, go_load;
	
	public Texture t_background;
	public Texture t_headerHiRes;
	public Texture t_headerIconHiRes;
	public Texture t_headerLowRes;
	
	public Texture[] t_cloudHiRes;
	public Texture[] t_cloudLowRes;
	
	public GUISkin skin;
	
	public GameObject go_smoke;
	
	private profile properties;
	
	private int i_width;
	private int i_height;
	
	/// <summary>
	/// Holds Cloud objects at indices 0 to i_maxIdx; each read is cast back to Cloud.
	/// </summary>
	private UnityScript.Lang.Array o_clouds = new UnityScript.Lang.Array();
	private Cloud o_temp;
	private int i_maxIdx;
	
	private GameObject go_levelLoader;
	
	private int i_idx;
	
	public void Start()
	{
		go_levelLoader = GameObject.Find("LevelLoader");
		
		properties = (profile)prof.GetComponent(typeof(profile));
		
		i_width = Screen.width;
		i_height = Screen.height;
		
		//calculate maxIdx number, this is dynamically depending on screensize and texture width
		i_maxIdx = i_width/256;
		
		// This slot is both the one Continue loads and the one whose date decides if Continue and
		// Load Game are enabled.
		i_idx = PlayerPrefs.GetInt("i_currentSaveIdx");
			
		for (var i = 0; i <= i_maxIdx; i++)
		{
			o_temp = new Cloud();
			
			if (profile.b_hiRes)
			{
				o_temp.f_x = 256 * i;
				// Integer Random.Range excludes its upper bound, so indices 0 to 3 are picked and
				// each array needs at least four textures.
				o_temp.t_cloud = t_cloudHiRes[Random.Range(0, 4)];
			}
			else
				o_temp.t_cloud = t_cloudLowRes[Random.Range(0, 4)];
				
			o_clouds.Add(o_temp);
		}
	}
	
	public void OnGUI()
	{
		GUI.skin = skin;
		
		Graphics.DrawTexture(new Rect(0, 0, i_width, i_height), t_background);
		
		for (var i = 0; i <= i_maxIdx; i++)
			if (profile.b_hiRes)
			{	
				Graphics.DrawTexture(new Rect(((Cloud)o_clouds[i]).f_x, 0, 256, 128), ((Cloud)o_clouds[i]).t_cloud);
				
				((Cloud)o_clouds[i]).f_x -= 0.05f;
				
				// A cloud fully off the left edge jumps to the rightmost column: with i_maxIdx 5
				// it moves to x = 1280.
				if (((Cloud)o_clouds[i]).f_x <= -256)
					((Cloud)o_clouds[i]).f_x = 256 * i_maxIdx;
			}
				
		GUI2.Window(10, new Rect(0, 0, i_width, i_height), WindowFunction, string.Empty, "windowEmpty");
	}
	
	public void OnEnable ()
	{
		go_smoke.active = true;
	}
	
	public void OnDisable ()
	{
		// Only disabling checks for a missing smoke object; OnEnable uses it directly.
		if (go_smoke != null)
		go_smoke.active = false;
	}
	
	public void WindowFunction(int windowID) {	// draw menu
	
		string s_date;
		s_date = PlayerPrefs.GetString("date" + i_idx);
		if (profile.b_hiRes)
		{
			GUI.BeginGroup(new Rect(Screen.width/2 - 275, Screen.height/2 - 275, 550, 580));
			GUI.Box(new Rect(0, 220, 550, 360), string.Empty, "boxGreen");
			Graphics.DrawTexture(new Rect (19, 36, 512, 256), t_headerHiRes);
			Graphics.DrawTexture(new Rect (151, 0, 248, 230), t_headerIconHiRes);
			
			GUI.Label(new Rect(0, 220, 550, 65), dictionary.GetWord("M_Title01", profile.language, 2));
			// Continue is greyed out when the current slot has no date or in demo mode. The reset
			// before New Game keeps that button always enabled.
			if (s_date == string.Empty)
				GUI.enabled = false;
			
			
			if (profile.b_demo)
				GUI.enabled = false;
			
			if (GUI.Button(new Rect(40, 305, 470, 70), dictionary.GetWord("M_Continue", profile.language, 2), "buttonEmpty"))
				StartCoroutine(ContinueMenu());
			
			GUI.enabled = true;
			if (GUI.Button(new Rect(40, 385, 470, 70), dictionary.GetWord("M_NewGame", profile.language, 2), "buttonEmpty"))
				StartCoroutine(NewGameMenu());
			
			
			// Load Game follows the same rule as Continue.
			if (profile.b_demo || s_date == string.Empty)
				GUI.enabled = false;
			
			if (GUI.Button(new Rect(40, 465, 470, 70), dictionary.GetWord("M_LoadGame", profile.language, 2), "buttonEmpty"))
				StartCoroutine(LoadMenu());
						
			GUI.EndGroup();
			
			
			
			// Reset before the 64×64 button drawn in the bottom-right screen corner.
			GUI.enabled = true;
			
			//facebook button
						GUI.BeginGroup(new Rect(Screen.width-64, Screen.height-64, 64, 64));
			
			if (GUI.Button(new Rect(0, 0, 64, 64), string.Empty, "Facebook"))				
			{
			}
				
			GUI.EndGroup();
		}
	}
	
	public IEnumerator ContinueMenu()
	{
		yield return new WaitForSeconds( profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume));	
		
		properties.LoadGame(i_idx);
	}
	
	public IEnumerator NewGameMenu()
	{
		yield return new WaitForSeconds(profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume));			
							
			// Only a child named "MainTitle" is switched on, and this menu is switched off.
			foreach (Transform childTransform in transform)
				if (childTransform.gameObject.name == "MainTitle")
				{
				gameObject.active = false; // de-activate all submenus
				childTransform.gameObject.active = true;
				}

	}
	
	public IEnumerator LoadMenu()
	{
		yield return new WaitForSeconds(profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume));
		
		// Swaps to the load menu object and hides this one.
		go_load.active = true;
		gameObject.active = false;
	}	
}
