/*
 * Shows a single activate button in a 600×320 panel whose left edge sits 30 px right of the screen
 * centre and whose bottom meets the screen bottom. Clicking it opens a full-screen window with the
 * farm button and one travel button for each other building. Each travel button asks LevelLoader
 * to load that scene by sending LoadLevelName. Start must run before OnGUI, because it caches the
 * profile component, the localized labels and the slot rectangles that both GUI methods use. The
 * window closes again as soon as the mouse leaves the panel.
 */
using UnityEngine;
using System;

[System.Serializable]
/// Inside - Building Menu
public class insideBuildingMenu : MonoBehaviour
{
	private GameObject prof;
	private profile properties;
	private int i_return;
	private GameObject go_levelLoader;
	public GUISkin skin;
    /// Draw GUI
    public bool b_gui = true;
	private bool b_farm = true;
	private bool b_stable = true;
	private bool b_corral = true;
	private bool b_blacksmith = true;
	private bool b_gate = true;
	private bool b_granary = true;
	/// <summary>
	/// Set false by the first travel click. Because every window button is drawn under GUI.enabled
	/// = b_enabled, all buttons then stay greyed out while the level loads.
	/// </summary>
	private bool b_enabled = true;
	/// <summary>
	/// Switches between the collapsed activate button drawn in OnGUI and the full window drawn by
	/// WindowFunction.
	/// </summary>
	private bool b_activated = false;
	/// <summary>
	/// Slot rectangles relative to the panel. Visible building buttons take them in order.
	/// </summary>
	private Rect[] r_positions;
	private int i_positionIdx;
	private string s_farm;
	private string s_blacksmith;
	private string s_gate;
	private string s_granary;
	private string s_stable;
	private string s_corral;
	private string s_tooltip;
	/// <summary>
	/// Records whether the tooltip is showing, so SetTooltip runs only when the mouse enters or
	/// leaves the button and not on every GUI pass.
	/// </summary>
	private bool b_tooltip = false;
	
	public void Start()
	{
		go_levelLoader = GameObject.Find("LevelLoader");
		
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		
		s_farm = dictionary.GetWord("M_Farm", profile.language, 2);
		s_blacksmith = dictionary.GetWord("M_Blacksmith", profile.language, 2);
		s_gate = dictionary.GetWord("M_Gate", profile.language, 2);
		s_granary = dictionary.GetWord("M_Granary", profile.language, 2);
		s_stable = dictionary.GetWord("M_Stable", profile.language, 2);
		s_corral = dictionary.GetWord("M_Corral", profile.language, 2);
		
		// Each flag hides the button for the building the player is already in. The farm button
		// has no such check and is always drawn in the window.
		b_stable = profile.currentBuilding != "Stable";
		b_corral = profile.currentBuilding != "Corral";
		b_blacksmith = profile.currentBuilding != "Blacksmith";
		b_gate = profile.currentBuilding != "Gate";
		b_granary = profile.currentBuilding != "Granary";
		
		r_positions = new Rect[4];
		r_positions[0] = new Rect(25, 70, 150, 100);
		r_positions[1] = new Rect(167, 20, 150, 100);
		r_positions[2] = new Rect(317, 75, 150, 100);
		r_positions[3] = new Rect(380, 195, 150, 100);
		
		s_tooltip = dictionary.GetWord("T_Goto", profile.language, 2);
	}
	
	public void OnGUI()
	{
        if (b_gui)
        {
			GUI.skin = skin;
			GUI.depth = 19;
			
			// For example, on a 1024×768 screen the group starts at x = 512 + 30 = 542 and y = 768
			// − 320 = 448.
			GUI.BeginGroup(new Rect((Screen.width / 2) + 30, Screen.height - 320, 600, 320));
			
			if (b_activated == false)
			{
				// The activate button uses the same rectangle as the window's farm button, so the
				// farm button appears where the activate button was.
				if (GUI.Button(new Rect(189, 210, 128, 128), string.Empty, "buttonActivate") && b_farm)
				{
					mouseCursor.SetTooltip(false, string.Empty);
					b_tooltip = false;
					b_activated = true;
				}
				// The hover tooltip appears only in tutorial mode and only while the window is
				// closed.
				if (profile.b_tutorial && b_activated == false)
				{
					if (new Rect(189, 210, 128, 128).Contains(Event.current.mousePosition) && b_tooltip == false)
					{
						mouseCursor.SetTooltip(true, s_tooltip);
						b_tooltip = true;
					}
					if (new Rect(189, 210, 128, 128).Contains(Event.current.mousePosition) == false && b_tooltip)
					{
						mouseCursor.SetTooltip(false, string.Empty);
						b_tooltip = false;
					}
				}
			}
			
			GUI.EndGroup();
			
			// Drawn outside the group so the window can cover the whole screen; its content is
			// then grouped again inside WindowFunction.
			if (b_activated)
				GUI2.Window(10, new Rect(0, 0, Screen.width, Screen.height), WindowFunction, string.Empty, "windowNull");
		}
	}
	
	public void WindowFunction(int windowID)
	{
		Rect r_window = new Rect();
		// Same rectangle as the OnGUI group, so the buttons line up with the collapsed button and
		// the close test below uses the same area.
		r_window = new Rect((Screen.width / 2) + 30, Screen.height - 320, 600, 320);
		
		//active positioning
		GUI.BeginGroup(r_window);
		
		// Reset on every GUI pass so slots are reassigned from scratch each time.
		i_positionIdx = 0;
		
		// button: farm
		GUI.enabled = b_enabled;
		// A click disables all buttons and hands the scene change to LevelLoader.
		if (GUI.Button(new Rect(189, 210, 128, 128), string.Empty, "buttonFarm"))
		{
			b_enabled = false;
			go_levelLoader.SendMessage("LoadLevelName", "Farm");
		}
		GUI.Label(new Rect(204, 184, 120, 64), s_farm, "labelBuilding");
		
		// button: gate
		if (b_gate)
		{
			// The style name ends in the building's level; for example, gateLevel 2 selects
			// "buttonGate2", so the skin needs a style for every level.
			if (GUI.Button(r_positions[i_positionIdx], string.Empty, ("buttonGate"	+ properties.gateLevel)))
			{
				b_enabled = false;
				go_levelLoader.SendMessage("LoadLevelName", "Gate");
			}
			// The label sits 15 px right of the slot and 33 px above it.
			GUI.Label(new Rect(r_positions[i_positionIdx].x + 15, r_positions[i_positionIdx].y - 33, 120, 64), s_gate, "labelBuilding");
			
			// Moves on so the next visible building takes the next slot. In the Stable, for
			// example: gate 0, granary 1, blacksmith 2, corral 3.
			i_positionIdx++;
		}
		
		// button: granary
		if (b_granary)
		{
			if (GUI.Button(r_positions[i_positionIdx], string.Empty, ("buttonGranary"	+ properties.granaryLevel)))
			{
				b_enabled = false;
				
				go_levelLoader.SendMessage("LoadLevelName", "Granary");
			}
			GUI.Label(new Rect(r_positions[i_positionIdx].x + 15, r_positions[i_positionIdx].y - 33, 120, 64), s_granary, "labelBuilding");

			i_positionIdx++;
		}

		// button: blacksmith
		if (b_blacksmith)
		{
			if (GUI.Button(r_positions[i_positionIdx], string.Empty, ("buttonBlacksmith"	+ properties.blacksmithLevel)))
			{
				b_enabled = false;
				go_levelLoader.SendMessage("LoadLevelName", "Blacksmith");
			}
			GUI.Label(new Rect(r_positions[i_positionIdx].x + 15, r_positions[i_positionIdx].y - 33, 120, 64), s_blacksmith, "labelBuilding");
			
			i_positionIdx++;
		}
		
		// button: stable
		if (b_stable)
		{
			if (GUI.Button(r_positions[i_positionIdx], string.Empty, ("buttonStable" + properties.stableLevel)))
			{
				b_enabled = false;
				go_levelLoader.SendMessage("LoadLevelName", "Stable");
			}
			GUI.Label(new Rect(r_positions[i_positionIdx].x + 15, r_positions[i_positionIdx].y - 33, 120, 64), s_stable, "labelBuilding");
			
			i_positionIdx++;
		}
		
		// button: corral
		if (b_corral)
		{
			if (GUI.Button(r_positions[i_positionIdx], string.Empty, ("buttonCorral" + properties.corralLevel)))
			{
				b_enabled = false;
				go_levelLoader.SendMessage("LoadLevelName", "Corral");
			}
			GUI.Label(new Rect(r_positions[i_positionIdx].x + 15, r_positions[i_positionIdx].y - 33, 120, 64), s_corral, "labelBuilding");
			
			i_positionIdx++;
		}
		
		// Restored so that later GUI code is not drawn greyed out.
		GUI.enabled = true;
		
		GUI.EndGroup();
		
		// Leaving the panel area collapses the menu back to the activate button.
		if (r_window.Contains(Event.current.mousePosition) == false && b_activated)
			b_activated = false;
	}
	
} // class
