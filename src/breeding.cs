/*
 * Draws a breeding button for the horse in the selected box and, once it is pressed, a full-screen
 * window listing other horses it can be bred with. Update recomputes b_gui each frame from the
 * selected horse's breeding mood. OnGUI draws either a no-breeding button, when the selected
 * record is marked "NoBreed", or the breeding button. In tutorial mode a press sends the tutorial
 * pages instead, and TutorialClose opens the list afterwards. State is shared through static
 * profile fields such as horsesProperties, b_ready and b_tutorial.
 */
using UnityEngine;

[System.Serializable]
public class breeding : MonoBehaviour 
{
	private GameObject prof;
	private profile properties;

	private bool b_gui;

	private bool b_otherHorses;
	/// <summary>
	/// Group-relative boxes handed out in order, one per partner listed in WindowFunction: the
	/// first five are 190x63, the remaining six 170x50.
	/// </summary>
	private Rect[] r_positions;
	private int i_positionIdx;
	
	private string s_breedTooltip;
	private string s_noBreedTooltip;
	private bool b_breedTooltip;
	private bool b_noBreedTooltip;

	/// <summary>
	/// Starts true and flips on every tutorial-mode press, so the hover tooltip of the breeding
	/// button appears only on alternate presses.
	/// </summary>
	private bool b_tooltip;
	
	private GameObject go_tutorial;
	private string s_tutorialText;

	private string[] s_romanNumbers;

	public bool b_gui2;	
	public GUISkin skin;	

//-----------------------------------------------------------------

	public breeding()
	{
		b_gui = false;
		b_otherHorses = false;
		b_breedTooltip = false;
		b_noBreedTooltip = false;
		b_tooltip = true;
		// Indexed by field 11 of a horse record, so that field is expected to hold 0 to 5.
		s_romanNumbers = new string[] {"0.", "I.", "II.", "III.", "IV.", "V."};
		b_gui2 = true;
	}

//-----------------------------------------------------------------

	public void Start () 
	{
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		
		go_tutorial = GameObject.Find("Tutorial");
		
		r_positions = new Rect[] {	new Rect(117, 104, 190, 63),//0
						new Rect(240, 40, 190, 63),//1
						new Rect(67, 181, 190, 63),//2
						new Rect(390, 104, 190, 63),//3
						new Rect(55, 265, 190, 63),//4
						new Rect(0, 0, 170, 50), new Rect(430, 0, 170, 50), new Rect(0, 50, 170, 50),// 5-10: up to eleven other horses
						new Rect(430, 50, 170, 50), new Rect(257, 167, 170, 50), new Rect(422, 267, 170, 50)};
		
		s_breedTooltip = dictionary.GetWord("T_Love", profile.language, 2);	
		s_noBreedTooltip = dictionary.GetWord("T_Loved", profile.language, 2);	
		// Two tutorial pages joined with "*" into one string for InitTutorialPages.
		s_tutorialText = dictionary.GetWord("M_BreedTutorial", profile.language, 2) + "*";
		s_tutorialText += dictionary.GetWord("M_BreedTutorial", profile.language, 3);		
	}

//-----------------------------------------------------------------

	public void OnGUI()
	{
		if(b_gui2)
		{
			GUI.skin = skin;
			// A 600x330 area at the bottom of the screen whose left edge sits 640 pixels left of
			// centre, so the button rectangles below are relative to it.
			GUI.BeginGroup(new Rect((Screen.width / 2) - 640, Screen.height - 330, 600, 330));
			
			if(BreedingOver())
			{
				if(GUI.Button(new Rect(312, 250, 110, 80), string.Empty, "buttonNoBreeding"))
				{
				}
	
				if(profile.b_tutorial)
				{
					// The flag makes the tooltip get set once on entering the button and cleared
					// once on leaving, rather than on every GUI event.
					if(new Rect(312, 250, 110, 80).Contains(Event.current.mousePosition) && !b_noBreedTooltip)
					{
						mouseCursor.SetTooltip(true, s_noBreedTooltip);
						b_noBreedTooltip = true;
					}
				
					if(!new Rect(312, 250, 110, 80).Contains(Event.current.mousePosition) && b_noBreedTooltip)
					{
						mouseCursor.SetTooltip(false, string.Empty);
						b_noBreedTooltip = false;
					}
				}
			}
			else if(b_gui)
			{
				if(GUI.Button(new Rect(312, 250, 110, 80), string.Empty, "buttonBreeding"))
				{
					// With the tutorial on and the list closed, a press shows the tutorial;
					// otherwise, only in the Stable, it toggles both b_ready and the partner list.
					if(profile.b_tutorial && !b_otherHorses)
					{	
						b_tooltip = !b_tooltip;
						mouseCursor.SetTooltip(false, string.Empty);
						b_breedTooltip = false;
					
						go_tutorial.SendMessage("InitTutorialPages", s_tutorialText);
		 				go_tutorial.SendMessage("RegisterCaller", gameObject);
					}
					else if(profile.currentBuilding == "Stable")
					{
						profile.b_ready = !profile.b_ready;
					
						b_otherHorses = !b_otherHorses;
					}
				}
				
	
				if(profile.b_tutorial && b_tooltip)
				{
					if(new Rect(312, 250, 110, 80).Contains(Event.current.mousePosition) && !b_breedTooltip)
					{
						mouseCursor.SetTooltip(true, s_breedTooltip);
						b_breedTooltip = true;
					}
				
					if(!new Rect(312, 250, 110, 80).Contains(Event.current.mousePosition) && b_breedTooltip)
					{
						mouseCursor.SetTooltip(false, string.Empty);
						b_breedTooltip = false;
					}
				}
			}
			
			GUI.EndGroup();
			
			// The count covers boxes 1 to 12 including the selected horse, so fewer than two means
			// no partner remains and the list closes.
			if(b_otherHorses && GetBreedingNumber() < 2)
				b_otherHorses = false;

			if(b_otherHorses)
				GUI2.Window (0, new Rect(0, 0, Screen.width, Screen.height), WindowFunction, string.Empty, "windowNull");
		}
	}
//-----------------------------------------------------------------

	public void WindowFunction(int windowID)
	{
		int li_i = 0;
		int li_j = 0;
		string[] ls_horseProperties;
		Rect r_group;
		string ls_label;

		r_group = new Rect(Screen.width / 2 - 640, Screen.height - 330, 600, 330);
		GUI.BeginGroup(r_group);
		
		// for a bit different horse-boxes
		i_positionIdx = 0;
		
		// li_i follows the position in horsesProperties, which is the box index passed to
		// GetBreedingMood and BreedHorses.
		foreach(string ls_tempProperties in profile.horsesProperties)
		{
			ls_horseProperties = ls_tempProperties.Split(new char[] {","[0]});
			
			// A partner must be a "Horse" record, not the selected box, and in breeding mood;
			// field 2 gives its label.
			if(ls_horseProperties[0] == "Horse" && li_i != properties.boxIdx && properties.GetBreedingMood(li_i))
			{
				ls_label = ls_horseProperties[2] + " - " + s_romanNumbers[int.Parse(ls_horseProperties[11])];
				
				// In demo mode the names are still drawn but clicks do nothing.
				if(GUI.Button(r_positions[i_positionIdx], ls_label, "buttonName") && !profile.b_demo)
				{
					BreedHorses(properties.boxIdx, li_i);
					
					profile.b_ready = true;
					b_otherHorses = false;
					// Hides the breeding button at once; Update sets b_gui again from the mood
					// next frame.
					b_gui = false;
				}
				
				li_j += 1;
				i_positionIdx += 1;
			}
			
			li_i += 1;	
		}

		GUI.enabled = true;
		GUI.EndGroup();
	}

//-----------------------------------------------------------------

	public void Update () 
	{
		// With no selected horse the breeding button is never shown.
		if(properties.g_horse != null)
			b_gui = properties.GetBreedingMood(properties.boxIdx);
		else
			b_gui = false;
	}

//-----------------------------------------------------------------

	public bool BreedingOver()
	{
		bool lb_noBreed = false;
				
		string[] ls_singleHorseProperties;

		// "Empty" or blank records count as breedable; otherwise field 25 decides.
		if(!profile.horsesProperties[properties.boxIdx].StartsWith("Empty"))	
		{
			if(profile.horsesProperties[properties.boxIdx] != string.Empty)
			{
				ls_singleHorseProperties = profile.horsesProperties[properties.boxIdx].Split(new char[] {","[0]});
							
				lb_noBreed = ls_singleHorseProperties[25] == "NoBreed";
			}
		}		
		return lb_noBreed;
	}

//-----------------------------------------------------------------

	public void BreedHorses(int ai_horse1, int ai_horse2)
	{
		string ls_message;
		
		// Breeds only when a box is free; with, say, 12 boxes and 12 horses it shows an attention
		// message built from two words joined by ";".
		if(properties.i_boxNumber > properties.horseNumber)
		{
			properties.HorseBreeding(ai_horse1, ai_horse2);
			properties.horseNumber += 1;// just here to avoid color off problem
		}
		else
		{
			ls_message = dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_BreedTutorial2", profile.language, 3);
			
			go_tutorial.SendMessage("InitAttention", ls_message);
		}
	}

//-----------------------------------------------------------------

	public void TutorialClose()
	{
		// Runs only in the Stable and only when a partner exists, opening the list and clearing
		// b_ready.
		if(GetBreedingNumber() >= 2)
			if(profile.currentBuilding == "Stable")
			{
				profile.b_ready = false;
				b_otherHorses = true;
			}
	}

//-----------------------------------------------------------------

	public int GetBreedingNumber()
	{
		int li_number = 0;
		int li_i;
		string[] ls_horseProperties;

		
		// Box 0 is skipped, whereas WindowFunction walks every entry.
		for(li_i = 1; li_i < 13; li_i++)
		{
			ls_horseProperties = profile.horsesProperties[li_i].Split(new char[] {","[0]});

			if(ls_horseProperties[0] == "Horse" && properties.GetBreedingMood(li_i))
				li_number += 1;					
		}	
		
		return li_number;	
	}

//-----------------------------------------------------------------

	public void Main () {}
}
