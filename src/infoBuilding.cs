/*
 * Handles the building that shows a full-screen statistics table of the twelve horse slots. Start,
 * in a game that is not new, finds the largest value in field 6 of the occupied slots. If that
 * value is above 0, it spawns a Clock set to it. Start also finds the Select highlight and Info
 * children and loads the localized labels. ShowInfo sends SetGUI false to the grandparent's
 * hierarchy, sets b_showStat and may turn on sepia. From then on, OnGUI draws the table every GUI
 * event until the OK button calls CloseWindow.
 */
using UnityEngine;

[System.Serializable]
public class infoBuilding : MonoBehaviour
{
    public GameObject go_camera;
    public GUISkin skin;
	public Texture t_header;
	public Texture t_horizontalBar;

	private bool b_showStat = false;
	private GameObject prof;
	private profile properties;
	private Texture2D[] t_names;
	private Transform tr_child;
	private GameObject go_select;
    
    /// <summary>
    /// Holds the largest field 6 value. For example, occupied slots with "3" and "7" give 7, which
    /// goes to the clock.
    /// </summary>
    private int i_maxCounter = 0;
    
    private SepiaToneEffect sc_sepia;
    
	private string s_title;
	private string s_number;
	private string s_name;
	private string s_level;
	private string s_counter;
    private string s_breeding;
    private string s_status;

    private string s_numberData;
   	private string s_nameData;
    private string s_counterData;
	private string s_breedingData;
    private string s_statusData;
    
    private string s_healthy;
    private string s_ill;
    private string s_yes;
    private string s_no;
    
	private string s_freeBoxText;
	
	// Use this for initialization
	void Start () {
		prof = GameObject.Find("profile");
        properties = (profile)prof.GetComponent(typeof(profile));
        string[] toks;
                
        if (!profile.b_newGame)
        {
            for (var i=1; i<=12; ++i)
            {
        	if (profile.horsesProperties[i] != string.Empty)
                if (profile.horsesProperties[i] != "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,")
                {
                    toks = profile.horsesProperties[i].Split(","[0]);
                    if (i_maxCounter < UnityScript.Lang.UnityBuiltins.parseInt(toks[6])) i_maxCounter = UnityScript.Lang.UnityBuiltins.parseInt(toks[6]);
                }
            }
            if (i_maxCounter > 0)
            {
                GameObject go_clock = (GameObject)Instantiate(Resources.Load("GUI/Clock"));
                go_clock.SendMessage("SetCounter", i_maxCounter);
            }
        }
		// Assumes children whose names start with "Select" exist. OnMouseEnter and OnMouseExit use
		// go_select without a null check.
		foreach (Transform child in transform) 
		{
			if (child.name.StartsWith("Select"))
			{
				go_select = child.gameObject;
				go_select.active = false;
			}
			if (child.name.StartsWith("Info"))
			{
				tr_child = child;
			}
			
		}
		

        s_title = dictionary.GetWord("M_Statistics",profile.language,2);
        s_number = dictionary.GetWord("M_Number",profile.language,2);
        s_name = dictionary.GetWord("M_Name",profile.language,2);
        s_level = dictionary.GetWord("M_Level",profile.language,2);
        s_counter = dictionary.GetWord("M_Counter",profile.language,2);
        s_breeding = dictionary.GetWord("M_Breeding",profile.language,2);
        s_status = dictionary.GetWord("M_Status",profile.language,2);
        s_healthy = dictionary.GetWord("M_Healthy",profile.language,2);
        s_ill = dictionary.GetWord("M_Ill",profile.language,2);
        s_yes = dictionary.GetWord("M_Yes",profile.language,2);
        s_no = dictionary.GetWord("M_No",profile.language,2);
        s_freeBoxText = dictionary.GetWord("M_FreeBox",profile.language,2);
	}
	
	void OnGUI()
	{
		if (b_showStat)
		{
            GUI.skin = skin;
            GUI2.Window(6, new Rect(0,0,Screen.width,Screen.height), WindowFunction, "");
		}
	}

	public void ShowInfo ()
	{
        if (profile.b_ready)
        {
            // Sent before the window opens, to every component under the grandparent that takes
            // SetGUI.
            transform.parent.parent.gameObject.BroadcastMessage("SetGUI", false);
            b_showStat = true;
            // Sepia is only asked for when the quality level is not 0, but CloseWindow always
            // sends SetSepia false.
            if (QualitySettings.currentLevel != 0) 
                go_camera.SendMessage("SetSepia", b_showStat);
        }
	}
	
    void OnMouseEnter()
    {
		go_select.active = true;
    }
    
    void OnMouseExit()
    {
		go_select.active = false;
    }
	
    public void WindowFunction(int windowID)
	{
		string[] toks = null;
		int i_freeBox;
		
        // The 1050-wide group is centered by starting 525 to the left of the screen's midpoint.
        GUI.BeginGroup (new Rect (Screen.width / 2 - 525, 21, 1050, 690));
		GUI.Box (new Rect (0,140,1050,550), "","boxGreen");
        Graphics.DrawTexture (new Rect (13,0,1024,256), t_header);
        GUI.Label (new Rect (0, 117, 1050, 80), s_title, "labelUpgrade60YellowCenter");
        Graphics.DrawTexture (new Rect (40,277,970,2), t_horizontalBar);
        
		GUI.Label (new Rect (40, 240, 50, 40), s_number, "label30YellowCenter");
        GUI.Label (new Rect (113, 240, 220, 40), s_name, "labelUpgrade30Yellow");
		GUI.Label (new Rect (350, 240, 105, 40), s_level, "label30YellowCenter");
		GUI.Label (new Rect (550, 240, 120, 40), s_counter, "label30YellowCenter");
		GUI.Label (new Rect (670, 240, 150, 40), s_breeding, "label30YellowCenter");
		GUI.Label (new Rect (820, 240, 150, 40), s_status, "label30YellowCenter");
        
		// WindowFunction runs on every GUI event, so the column strings are rebuilt from scratch
		// each time instead of piling up.
		s_numberData = string.Empty;
		s_nameData = string.Empty;
        s_counterData = string.Empty;
        s_breedingData = string.Empty;
        s_statusData = string.Empty;
        // The number of unused boxes. For example, 8 boxes and 5 horses gives 3, so the first
        // three empty slots read as free boxes.
        i_freeBox = properties.i_boxNumber - properties.horseNumber;
		for (int i=1; i<=12; ++i)
		{
        	if (profile.horsesProperties[i] != string.Empty && !profile.horsesProperties[i].StartsWith("Empty"))
            {
            		toks = profile.horsesProperties[i].Split(","[0]);
            		s_numberData += i + ".\n";
        			s_nameData += toks[2] + "\n";
            		s_counterData += toks[6] + "\n";
            		// Shows yes only when field 25 is not "NoBreed" and field 11 is not "5".
            		// Either condition failing shows no.
            		s_breedingData += (toks[25] != "NoBreed" && toks[11] != "5") ? s_yes + "\n" : s_no + "\n";
            		// Any non-empty field 8 marks the horse as ill.
            		s_statusData += (toks[8] != string.Empty) ? s_ill + "\n" : s_healthy + "\n";
        			// Each indicator is drawn at y = 259 + i*23 + 7, so slot 1 sits at 289, next
        			// to the text rows that start at 290.
        			guiGlobal.GuiLevelIndicator (new Rect (350, 259 + (i * 23) + 7, 100, 20), UnityScript.Lang.UnityBuiltins.parseInt(toks[11]), properties.GetHorseTrainedPercent(i));
                    
            }
            else
            {
                    if (i_freeBox > 0)
                    {
                        i_freeBox--;
                        s_nameData += s_freeBoxText + "\n";
            		    // Only free-box rows get a number. The "." is followed by the newline
            		    // added below, so every column keeps one line per slot.
            		    s_numberData += i + ".";
                    }
                    else
                        s_nameData += "\n";
                    s_numberData += "\n";
            		s_counterData += "\n";
            		s_breedingData += "\n";
            		s_statusData += "\n";
            }
		}
		GUI.Label (new Rect (40, 290, 50, 288), s_numberData, "label20YellowCenter");
        GUI.Label (new Rect (113, 290, 220, 288), s_nameData, "label20Yellow");
		GUI.Label (new Rect (550, 290, 120, 288), s_counterData , "label20YellowCenter");
		GUI.Label (new Rect (670, 290, 150, 288), s_breedingData , "label20YellowCenter");
		GUI.Label (new Rect (820, 290, 150, 288), s_statusData , "label20YellowCenter");
		
		Graphics.DrawTexture (new Rect (40,580,970,2), t_horizontalBar);

		// The OK button is centered in the 1050-wide group: 493 + 64/2 = 525.
		if (GUI.Button (new Rect(493, 594, 64, 64),"","buttonOK")) 
			CloseWindow();
		
		
        GUI.EndGroup ();

	}
	
	/// <summary>
	/// Hides the table and turns sepia off. It does not send SetGUI again.
	/// </summary>
	public void CloseWindow()
	{
		b_showStat = false;
        go_camera.SendMessage("SetSepia", false);
	}
}
