/*
 * Survives scene loads and runs level changes behind a full-screen fade. LoadLevelName starts
 * fading in a cover texture. Update loads the level once the cover is opaque and shows a loading
 * image. OnLevelWasLoaded then waits and fades the cover out. The tutorial flag is saved and,
 * except for Training levels, cleared during the change; it is restored two seconds after the
 * fade-out starts.
 */
using UnityEngine;
using System.Collections;

public class levelLoader : MonoBehaviour 
{
	bool b_fade = false;
	float f_fade;
	string s_levelName;
	public Texture t_texture;
	bool b_guiTexture = false;
	float f_alpha;
	
	public Texture t_loading;
	
	bool b_loading = false;
	
	public Texture t_watermark;
	
	GameObject go_tutorial;
	
	bool b_farmTutorial = true;
	
	bool b_tutorialSave = false;
	
	// Use this for initialization
	public void Start () 
	{
		DontDestroyOnLoad(this);
		
		s_levelName = string.Empty;
		
		go_tutorial = GameObject.Find("Tutorial");
	}
	
	public void OnGUI()
	{
		if(b_guiTexture)
		{
			GUI.depth = -9;
			
			Color c_color = GUI.color;
			c_color.a = f_alpha;
			GUI.color = c_color;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),t_texture);
			c_color = GUI.color;
			c_color.a = 1;
			GUI.color = c_color;
		}
		if(b_loading) GUI.DrawTexture(new Rect((Screen.width-t_loading.width)/2,(Screen.height-t_loading.height)/2,t_loading.width,t_loading.height),t_loading);
		
		GUI.depth = -9;
	}
	
	public void Update()
	{
		if(b_fade)
		{
			// At 0.4 per second, each fade takes about 2.5 seconds.
			f_alpha += f_fade*Time.deltaTime;
			
			if(f_alpha <= 0 && f_fade<0) 
			{
				b_fade = false;
				b_guiTexture = false;
			}
			else if(f_alpha >= 1 && f_fade>0) 
			{
				b_fade = false;
				b_loading = true;
				mouseCursor.SetTooltip(false,string.Empty);
				Application.LoadLevel(s_levelName);
				profile.currentBuilding = s_levelName;
				// The loaded name is now kept only in currentBuilding.
				s_levelName = string.Empty;
				profile.b_ready = true;
				
				// The inside tutorial is shown only if the tutorial was on before the load. The
				// Farm one shows once for this loader, the others on every visit. Without the
				// tutorial, entering the Stable ends the new-game state.
				if(b_tutorialSave)
				{
					if(profile.currentBuilding=="Farm") 
					{
						if(b_farmTutorial) 
						{
							b_farmTutorial=false; 
							Invoke("ShowTutorial",2);
						}
					}
				    else Invoke("ShowTutorial",2);
				}
				else if(profile.currentBuilding=="Stable") profile.b_newGame = false;

			}
		}
	}
	
	public IEnumerator OnLevelWasLoaded(int ai_level)
	{
		if(profile.currentBuilding=="Training") yield return  new WaitForSeconds(2);
		else yield return  new WaitForSeconds(1);
		
		// Fading out starts at the same time the loading image is hidden.
		f_fade = 0.4f*-1;
		
		b_fade = true;
		b_loading = false;
		
		yield return  new WaitForSeconds(2);
		
		profile.b_tutorial = b_tutorialSave;
		
		yield break;
	}
	
	public void LoadLevelName(string as_levelName)
	{
		b_guiTexture = true;
		profile.b_ready = false;
		f_fade = 0.4f;
		b_fade = true;
		f_alpha = 0;
		s_levelName = as_levelName;
		
		b_tutorialSave = profile.b_tutorial;
		// Training levels keep the tutorial on through the transition.
		if(!as_levelName.StartsWith("Training")) profile.b_tutorial = false;
		
		mouseCursor.SetCursor("DefaultCursor_icon");
	}
	
	
	public void ShowTutorial()
	{
		// The building title and its inside tutorial text are joined by a * character.
		string s_messageTutorial = dictionary.GetWord("M_"+profile.currentBuilding,profile.language,2)+"*";
		s_messageTutorial += dictionary.GetWord("M_"+profile.currentBuilding+"InsideTutorial",profile.language,3);
		go_tutorial.SendMessage("InitTutorialPages",s_messageTutorial);
		
		// Only these two buildings register this object, so TutorialClose can show the horse
		// counter or start training.
		if(profile.currentBuilding=="Stable" || profile.currentBuilding=="Training")
			go_tutorial.SendMessage("RegisterCaller",this.gameObject);
	}
	
	public void TutorialClose()
	{
		GameObject go_counter;
		GameObject go_training;
		go_counter = GameObject.Find("HorseSelect");
		go_training = GameObject.Find("Training");
		
		// The counter is shown once for a new game, and only if HorseSelect exists in the scene.
		if(go_counter!=null && profile.b_newGame)
		{
			profile.b_newGame = false;
			go_counter.SendMessage("ShowCounter");
		}
		if(go_training!=null) go_training.SendMessage("StartTraining");
		
	}
}
