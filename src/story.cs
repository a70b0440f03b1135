/*
 * Runs the story selection, derby race and training launch for the selected horse, working on
 * comma-separated horse and item records held by `profile`. `Refresh` and `LoadAll` fill
 * `s_stories` with six entries per story, and `Prev`/`Next` and `ShowWindow` move through those
 * stories and send the matching prompt to the tutorial object. When the prompt is accepted,
 * `SetAnswer` checks `ApplyEnabled` and starts `Apply`. For a derby, `Apply` builds a field of ten
 * horses in `GenerateCompetitors` and plays 30 random events in `ApplyRandomEvents`, which `OnGUI`
 * narrates line by line. `SendQuestDerby` then writes the outcome back into the horse record.
 * `o_competitors`, `s_stories` and `i_idx` are shared by almost every method, so competitors must
 * be generated before any event or place lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[Serializable()]
public partial class story : MonoBehaviour
{
    GameObject prof;
    profile properties;
	string[] s_horseProperties;
    /// <summary>
    /// Flat list of stories, six strings per story starting at `i_idx * 6`: name, counter,
    /// localized title, localized description, requirement value, and level.
    /// </summary>
    public string[] s_stories;
	/// <summary>
	/// Index of the current story, not of a string; every access multiplies it by 6.
	/// </summary>
	int i_idx;
    /// <summary>
    /// Set by `ShowWindow` and cleared by `SetAnswer`; while it is set, `Refresh` regenerates
    /// competitors for the first story.
    /// </summary>
    bool b_showstory;
    /// <summary>
    /// Switches the Gate building between quests (true) and derbies (false), both in loading and in
    /// applying.
    /// </summary>
    public bool b_questDerby;
	bool b_showBacking;
    /// <summary>
    /// Ten `competitorHorse` objects; index 0 is always the player's horse, and 1 to 9 are
    /// generated rivals.
    /// </summary>
    Array o_competitors;
    /// <summary>
    /// Event table of "key,delta" pairs filled in `Start`; `RandomDerbyEvent` draws only from
    /// indices 0 to 14.
    /// </summary>
    string[] s_allDerbyEvents;
    /// <summary>
    /// Event log for one race, each entry "key,horseID" with an optional third field that is
    /// substituted into the narration text.
    /// </summary>
    Array s_derbyEvents;
    string s_derbyEventsDescription;
    bool b_showDerbyDescription;
    Vector2 scrollViewVector;

	GameObject go_showInfo;
	GameObject go_tutorial;
	GameObject go_levelLoader;

    public GUISkin skin;
    public Texture t_horizontalBar;
    public Texture t_horseIcon;
	Texture t_header;
	public Texture t_place1Icon;
	public Texture t_place2Icon;
	public Texture t_place3Icon;
	public Texture t_place4Icon;
	public Texture t_place5Icon;
	public Texture t_place6Icon;
	public Texture t_place7Icon;
	public Texture t_place8Icon;
	public Texture t_place9Icon;
	public Texture t_place10Icon;

	/// <summary>
	/// Rolling buffer of four narration lines; new lines are shifted in at the end, and the window
	/// shows only index 3, the newest.
	/// </summary>
	Array s_eventsText;
	/// <summary>
	/// Set once a story has been accepted; it blocks `ShowWindow` until `Refresh` clears it.
	/// </summary>
	bool b_selected;
	/// <summary>
	/// Place icon drawn over the horse icon; `Apply` nulls it at race start and the results
	/// countdown sets it.
	/// </summary>
	Texture t_resultIcon;
    string s_derbyWeather;
    /// <summary>
    /// Written by `SearchCompetitorBetween` and read right after it by `RandomDerbyEvent` for
    /// overtaking messages.
    /// </summary>
    string s_secondHorseName;

    public GameObject go_derbySound;

    /// <summary>
    /// Initializes the flags and the empty containers before Unity calls `Start`.
    /// </summary>
    public story()
    {
        b_questDerby = false;
        b_showBacking = false;
        o_competitors = new Array();
        s_derbyEvents = new Array();
        b_showDerbyDescription = false;
        scrollViewVector = Vector2.zero;
        s_eventsText = new Array();
        b_selected = false;
    }

    /// <summary>
    /// Looks up scene objects by name, so the objects named "profile", "Tutorial", "ShowInfo" and
    /// "LevelLoader" must exist when this runs.
    /// </summary>
    public void Start()
    {
        prof = GameObject.Find("profile");
        properties = prof.GetComponent(typeof(profile)) as profile;
        go_tutorial = GameObject.Find("Tutorial");
        go_showInfo = GameObject.Find("ShowInfo");
        go_levelLoader = GameObject.Find("LevelLoader");

        if (profile.b_hiRes)
            t_header = Resources.Load("GUI/Derby-header") as Texture;

        i_idx = 0;
		
		// Each of IDs 0 to 14 maps to a summary change, from -15 to +15. `GetEventType` groups
		// them as negative (0 to 5), neutral (6 to 8) and positive (9 to 14).
		s_allDerbyEvents = new string[132];
		s_allDerbyEvents[0] = "E0,-15";
		s_allDerbyEvents[1] = "E1,-12";
		s_allDerbyEvents[2] = "E2,-10";
		s_allDerbyEvents[3] = "E3,-7";
		s_allDerbyEvents[4] = "E4,-5";
		s_allDerbyEvents[5] = "E5,-2";
		s_allDerbyEvents[6] = "E6,0";
		s_allDerbyEvents[7] = "E7,0";
		s_allDerbyEvents[8] = "E8,0";
		s_allDerbyEvents[9] = "E9,2";
		s_allDerbyEvents[10] = "E10,5";
		s_allDerbyEvents[11] = "E11,7";
		s_allDerbyEvents[12] = "E12,10";
		s_allDerbyEvents[13] = "E13,12";
		s_allDerbyEvents[14] = "E14,15";
        // The last three entries are text keys for the clover, weather and position messages that
        // `ApplyRandomEvents` adds directly; their numbers are never used as deltas.
        s_allDerbyEvents[15] = "EClover,1";
        s_allDerbyEvents[16] = "EWeather,1";
        s_allDerbyEvents[17] = "ECurrent,0";

        s_derbyEventsDescription = string.Empty;
		
		// Four empty lines are needed so that `Shift`/`Add` in `ApplyRandomEvents` keeps exactly
		// four lines and index 3 always exists for the window.
		s_eventsText = new string[] {string.Empty, string.Empty, string.Empty, string.Empty};
    }

    /// <summary>
    /// Draws the full-screen race window only while `b_showDerbyDescription` is set, which `Apply`
    /// turns on and the OK button or the end of `ApplyRandomEvents` turns off.
    /// </summary>
    public void OnGUI()
    {
        GUI.skin = skin;

        if (b_showDerbyDescription)
            GUI2.Window(0, new Rect(0, 0, Screen.width, Screen.height), WindowFunctionDerbyEvents, string.Empty);
    }

    /// <summary>
    /// Draws nothing unless `profile.b_hiRes` is set; the window body is an 800x459 group centred
    /// horizontally.
    /// </summary>
    public void WindowFunctionDerbyEvents(int windowID)
    {
        if (profile.b_hiRes)
        {
            GUI.BeginGroup(new Rect((Screen.width / 2) - 400, ((Screen.height - 128) / 2) - 200, 800, 459));

            GUI.Box(new Rect(0, 30, 800, 425), string.Empty, "boxGreen");
            GUI.Label(new Rect(200, 0, 400, 70), s_stories[(i_idx * 6) + 2], "labelUpgrade40YellowCenterFrame");
            Graphics.DrawTexture(new Rect((80), (140), 640, 2), t_horizontalBar);

            Graphics.DrawTexture(new Rect((274), (12), 256, 256), t_horseIcon);
		
			if (t_resultIcon != null)
				Graphics.DrawTexture(new Rect((355), (86), 128, 128), t_resultIcon);
			
            // Only the newest narration line is shown, so each `Shift`/`Add` in
            // `ApplyRandomEvents` replaces the visible text.
            GUI.Label(new Rect((65), (240), 670, 90), s_eventsText[3] as string, "labelUpgrade40YellowCenter");
			
            // Closing the window clears `b_showDerbyDescription`, which makes `ApplyRandomEvents`
            // skip its remaining narration and waits.
            if (GUI.Button(new Rect((368), (360), 64, 64), string.Empty, "buttonOK"))
            {
                profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
                b_showDerbyDescription = false;
            }
		
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Resets story state, reloads `s_stories` for the current building and clears `b_selected`, so
    /// a new story can be chosen again.
    /// </summary>
    public void Refresh(int ai_type)
    {
        i_idx = 0;
        s_derbyEvents.Clear();
        s_derbyEventsDescription = string.Empty;
        b_showDerbyDescription = false;
        s_stories = new string[0];
        LoadAll(ai_type);
        b_selected = false;
        
        // Pre-builds the field for the first derby only after a story window has been shown
        // (`b_showstory`), and only in derby mode.
        if (profile.currentBuilding == "Gate")
		{
			if (!b_questDerby)
            {
				if (b_showstory)
					GenerateCompetitors(s_stories[i_idx * 6]);
            }
		}
    }

    /// <summary>
    /// Same as `Refresh` except that it leaves `b_selected` unchanged, so an accepted story still
    /// blocks `ShowWindow`.
    /// </summary>
    public void Refresh2(int ai_type)
    {
        i_idx = 0;
        s_derbyEvents.Clear();
        s_derbyEventsDescription = string.Empty;
        b_showDerbyDescription = false;
        s_stories = new string[0];
        LoadAll(ai_type);

        if ((profile.currentBuilding == "Gate"))
        {
            if (!b_questDerby)
                if (b_showstory)
                    GenerateCompetitors(s_stories[i_idx * 6]);
        }
    }
	
    /// <summary>
    /// Only the Gate building with `ai_type` 1 loads anything; other cases leave `s_stories` as set
    /// by the caller, which is empty after `Refresh`.
    /// </summary>
    public void LoadAll(int ai_type)
    {
        switch (profile.currentBuilding)
        {
            case "Gate":
                if (ai_type == 1)//derbi
                {
                    if (b_questDerby)
                        s_stories = LoadQuest();
                    else
                        s_stories = LoadDerby();
                }
                break;
        }
    }

    /// <summary>
    /// Collects every item row of type "Derby" whose level (field 11) equals the selected horse's
    /// level (field 11). Each match is flattened into six strings through `PushStory`.
    /// </summary>
    public string[] LoadDerby()
    {
        string[] s_horseProperties = null;
        Array a_content = new Array();
        int i_level = default(int);
        string s_type = null;
		
        s_horseProperties = profile.horsesProperties[properties.boxIdx].Split(',');
        i_level = int.Parse(s_horseProperties[11]);
        s_type = s_horseProperties[8];
        for (int i = 0; i < profile.itemProperties.Length; i = (i + 1))
        {
            s_horseProperties = profile.itemProperties[i].Split(',');
            if(s_horseProperties[0] == "Derby")
            {
                if(int.Parse(s_horseProperties[11]) == i_level)
                {
				    PushStory(a_content, s_horseProperties);
                }
            }
        }
        // Converts the accumulated entries to a plain string array; no match gives an empty array.
        return (string[])a_content.ToBuiltin(typeof(string));
    }

    // Adds one derby, quest or training row to a story list as its six entries.
    void PushStory(Array a_content, string[] as_row)
    {
        // The push order fixes the six-entry layout that every `i_idx * 6 + k` access relies on:
        // row fields 2 and 6, two dictionary words, then row fields 13 and 11.
        a_content.Push(as_row[2]);
        a_content.Push(as_row[6]);
        a_content.Push(dictionary.GetWord(as_row[2], profile.language, 2));
        a_content.Push(dictionary.GetWord(as_row[2], profile.language, 3));
        a_content.Push(as_row[13]);
        a_content.Push(as_row[11]);
    }

    /// <summary>
    /// Picks training rows whose name starts with `as_trainingType` at the capped level. It writes
    /// `s_stories` directly instead of returning it.
    /// </summary>
    public void LoadTraining(string as_trainingType)
    {
        string[] s_horseProperties = null;
        Array a_content = new Array();
        int i_horseLevel = default(int);
        int i_trainingLevel = default(int);

        s_horseProperties = profile.horsesProperties[properties.boxIdx].Split(',');
        i_horseLevel = int.Parse(s_horseProperties[11]);
        // The training level is the smaller of the corral level and the horse level. For example,
        // corral 2 with horse 4 gives level 2.
        if (properties.corralLevel >= i_horseLevel)
            i_trainingLevel = i_horseLevel;
        else
            i_trainingLevel = properties.corralLevel;

        for (int i = 0; i < profile.itemProperties.Length; i = (i + 1))
        {
            s_horseProperties = profile.itemProperties[i].Split(',');
            if(s_horseProperties[2].StartsWith(as_trainingType))
            {
                if(int.Parse(s_horseProperties[11]) == i_trainingLevel)
                {
				    PushStory(a_content, s_horseProperties);
                }
            }
        }
        s_stories = (string[])a_content.ToBuiltin(typeof(string));
    }

    public void Prev()
    {
        PreviousStory();
    }

    /// <summary>
    /// Moves back one story if possible and reopens the prompt window for the building.
    /// </summary>
    public void PreviousStory()
    {
        if(i_idx > 0)
        {
            i_idx = (i_idx - 1);
            // A derby change needs the old event log cleared and a new field generated, because
            // the field depends on the derby's level and stat columns.
            if(profile.currentBuilding == "Gate" && !b_questDerby)
            {
                s_derbyEventsDescription = string.Empty;
                b_showDerbyDescription = false;
                s_derbyEvents.Clear();
                GenerateCompetitors(s_stories[i_idx * 6]);
				ShowWindow("SelectDerby");
            }
            else
            {
                // Any building other than Corral, including Gate in quest mode, opens the quest
                // prompt.
                ShowWindow(profile.currentBuilding == "Corral" ? "SelectTraining" : "SelectQuest");
            }
        }
    }

    public void Next()
    {
        NextStory();
    }

    public void NextStory()
    {
        // The last valid index is `Length / 6 - 1`. For example, 18 strings hold 3 stories, so
        // `i_idx` stops at 2.
        if(i_idx < ((s_stories.Length / 6) - 1))
        {
            i_idx = (i_idx + 1);
            if(profile.currentBuilding == "Gate" && !b_questDerby)
            {
                s_derbyEventsDescription = string.Empty;
                b_showDerbyDescription = false;
                s_derbyEvents.Clear();
                GenerateCompetitors(s_stories[i_idx * 6]);
				ShowWindow("SelectDerby");
            }
            else
            {
                ShowWindow(profile.currentBuilding == "Corral" ? "SelectTraining" : "SelectQuest");
            }
        }
    }

    /// <summary>
    /// Returns whether the selected horse may start the current story, and sends an attention
    /// message to the tutorial object for each requirement it fails.
    /// </summary>
    public bool ApplyEnabled()
    {
        bool functionReturnValue = false;
        string[] s_horseProperties = null;
        s_horseProperties = profile.horsesProperties[properties.boxIdx].Split(',');
        // A record with two or fewer fields is treated as no horse, and the method returns false.
        if(s_horseProperties.Length > 2)
        {
            if(profile.currentBuilding == "Corral")
            {
                // Story entry 4 holds the requirement as a negative number, so the horse's field
                // 13 must reach its negation. For example, "-20" requires a relax value of at
                // least 20.
                if (int.Parse(s_horseProperties[13]) < int.Parse(s_stories[(i_idx * 6) + 4]) * -1)
                    go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_HorseNotRelaxed", profile.language, 3));

                // A non-empty field 8 counts as a health problem; both warnings can be sent in the
                // same call.
                if (s_horseProperties[8] != string.Empty)
                    go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_HorseNotHealthy", profile.language, 3));

                // Training is allowed only when both the relax and health checks pass.
                if (int.Parse(s_horseProperties[13]) >= int.Parse(s_stories[(i_idx * 6) + 4]) * -1 && s_horseProperties[8] == string.Empty)
                    functionReturnValue = true;
            }
            if(profile.currentBuilding == "Gate")
            {
                if(b_questDerby)
                {
					// Quests for horses below level 5 check relax only.
					if(UnityBuiltins.parseInt(s_horseProperties[11]) < 5)
					{
						if (int.Parse(s_horseProperties[13]) < int.Parse(s_stories[(i_idx * 6) + 4]) * -1)
							go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_HorseNotRelaxed", profile.language, 3));
						functionReturnValue = int.Parse(s_horseProperties[13]) >= int.Parse(s_stories[(i_idx * 6) + 4]) * -1;
					}
					else
					{
						// From level 5 on, relax is checked first.
						if (int.Parse(s_horseProperties[13]) < int.Parse(s_stories[(i_idx * 6) + 4]) * -1)
						{
							go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_HorseNotRelaxed", profile.language, 3));
							functionReturnValue = false;
						}
						else
						{
							// A level-5 quest that names a super horse type also requires the
							// horse to be 100% trained.
							if (properties.GetItemProperty(s_stories[i_idx * 6], "level") == "5")
							{
								if (properties.GetItemProperty(s_stories[i_idx * 6], "superHorseType") != string.Empty)
								{
									if (properties.GetHorseTrainedPercent(properties.boxIdx) < 100)
									{
										functionReturnValue = false;
										go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_HorseNotTrained", profile.language, 3));
									}
									else
										functionReturnValue = true;
								}
								else
									functionReturnValue = true;
							}
							else
								functionReturnValue = true;
						}
					}
                }
                else
                {
                    // Derbies check health before relax, so an unhealthy horse gets only the
                    // health warning.
                    if (s_horseProperties[8] != string.Empty)
                    {
                        go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_HorseNotHealthy", profile.language, 3));
						functionReturnValue = false;
					}
					else
					{
						if (int.Parse(s_horseProperties[13]) < int.Parse(s_stories[(i_idx * 6) + 4]) * -1)
						{
							go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_HorseNotRelaxed", profile.language, 3));
							functionReturnValue = false;
						}
						else
							functionReturnValue = true;
					}
                }
            }
        }
        return functionReturnValue;
    }

    /// <summary>
    /// Coroutine that carries out the accepted story: for a derby it runs the race and records the
    /// result, for a quest it records it directly, and for Corral it stores the training and loads
    /// the training level.
    /// </summary>
    public IEnumerator Apply()
    {
        Array a_content = new Array();
        GameObject go_horseSelect = null;
        int i_boxIdx = default(int);

        if (profile.currentBuilding == "Gate")
        {
            go_horseSelect = GameObject.Find("HorseSelect");
            // The box index is captured before the race yields, so the result is written to the
            // horse that started even if the selection changes meanwhile.
            i_boxIdx = properties.boxIdx;
            if (!b_questDerby)
            {
                // The window must be visible before `ApplyRandomEvents` starts, because that
                // coroutine narrates and waits only while this flag is set.
                b_showDerbyDescription = true;
                t_resultIcon = null;
                go_derbySound.active = true;
                profile.b_ready = false;
                go_horseSelect.SendMessage("HorseOut", 0);
                // Waits for the whole race, narration included, before `SendQuestDerby` reads the
                // final places in `o_competitors`.
                yield return StartCoroutine(ApplyRandomEvents());
                SendQuestDerby(i_boxIdx, s_stories[i_idx * 6], s_stories[(i_idx * 6) + 1]);
                profile.b_ready = true;
                go_derbySound.active = false;
                go_horseSelect.SendMessage("ShowCounter2", UnityBuiltins.parseInt(s_stories[(i_idx * 6) + 1]));
                go_horseSelect.SendMessage("HorseOut", 1);
            }
            else
            {
                // For quests, the counter and horse animation messages are sent before the record
                // is updated, the reverse of the derby order.
                go_horseSelect.SendMessage("ShowCounter2", UnityBuiltins.parseInt(s_stories[(i_idx * 6) + 1]));
                go_horseSelect.SendMessage("HorseOut", 1);
                SendQuestDerby(i_boxIdx, s_stories[i_idx * 6], s_stories[(i_idx * 6) + 1]);
            }
        }
        if (profile.currentBuilding == "Corral")
        {
            profile.b_ready = false;
            // Field 4 of the horse record receives the training name, then the record is re-joined
            // and stored while `b_ready` is false.
            a_content = profile.horsesProperties[properties.boxIdx].Split(',');
            a_content[4] = s_stories[i_idx * 6];
            profile.horsesProperties[properties.boxIdx] = a_content.join(",");
            profile.b_ready = true;
            profile.currentTraining = s_stories[i_idx * 6];
            go_levelLoader.SendMessage("LoadLevelName", "Training");
        }
    }

    /// <summary>
    /// Writes a finished derby or quest into the horse record: field 4 gets the story name, field 6
    /// the counter, and for derbies field 5 the reward item and field 24 the result text.
    /// </summary>
    public void SendQuestDerby(int ai_horseIdx, string a_name, string a_counter)
    {
        Array a_content = new Array();
        string s_itemType = null;
        string[] s_items = null;
        Array a_items = new Array();
        bool b_notExpired = true;
        int i = default(int);
        string s_message = null;
		
		// Payout multipliers: indices 0 to 2 apply to a `bet1` on places 1 to 3, and index 3
		// applies to `bet2` on any top-3 finish.
		float[] af_rewardPercent = new float[] {2.0f, 1.8f, 1.6f, 1.2f};

        profile.b_ready = false;
        a_content = profile.horsesProperties[ai_horseIdx].Split(',');
        s_items = properties.GetItemProperties(a_name);
        if (s_items[0] == "Derby")
        {
            competitorHorse o_playerHorse = (competitorHorse)o_competitors[0];
            s_message = string.Empty;
			// For example, `i_bet1` of 100 on place 1 with a real result of 1 appends
			// ";name;Tet;200". A matching `bet2` of 50 then appends ";name;Hely;60".
			if(o_playerHorse.i_realResult == 1 && o_playerHorse.i_bet1Place == 1 && o_playerHorse.i_bet1 > 0)
				s_message = s_message + ";" + o_playerHorse.s_name + ";" + "Tet;" + UnityBuiltins.parseInt(o_playerHorse.i_bet1 * af_rewardPercent[0]);
			if(o_playerHorse.i_realResult == 2 && o_playerHorse.i_bet1Place == 2 && o_playerHorse.i_bet1 > 0)
				s_message = s_message + ";" + o_playerHorse.s_name + ";" + "Tet;" + UnityBuiltins.parseInt(o_playerHorse.i_bet1 * af_rewardPercent[1]);
			if(o_playerHorse.i_realResult == 3 && o_playerHorse.i_bet1Place == 3 && o_playerHorse.i_bet1 > 0)
				s_message = s_message + ";" + o_playerHorse.s_name + ";" + "Tet;" + UnityBuiltins.parseInt(o_playerHorse.i_bet1 * af_rewardPercent[2]);
			if(o_playerHorse.i_realResult <= 3 && o_playerHorse.i_bet2 > 0)
				s_message = s_message + ";" + o_playerHorse.s_name + ";" + "Hely;" + UnityBuiltins.parseInt(o_playerHorse.i_bet2 * af_rewardPercent[3]);
            // Only places 1 to 3 earn an item: the derby's "items" property is split on ';' and
            // indexed by place minus one.
            if (o_playerHorse.i_realResult <= 3)
            {
                s_itemType = properties.GetItemProperty(a_name, "items");
                s_items = s_itemType.Split(';');
                a_content[5] = int.Parse(s_items[o_playerHorse.i_realResult - 1]);
            }
            // The stored result starts with the place, followed by any bet payouts. For example, a
            // third place with no bets is stored as "3".
            a_content[24] = string.Empty + o_playerHorse.i_realResult + s_message;
        }
        else
        {
            // The game is saved before this record is rewritten, so the saved state does not
            // include this quest result.
            if (s_items[24] == "HorseDelete" && profile.b_autoSave)
            {
                properties.SaveGame(properties.i_currentSaveIdx);
                go_showInfo.SendMessage("AddInfo", "AutoSave_icon,0," + dictionary.GetWord("M_AutoSave", profile.language, 2));
            }

            // Scans the horse's ';'-separated field 7 and stops at the first "Drug00", which sets
            // field 24 to "Immune".
            a_items = ((string)a_content[7]).Split(';');
            while (b_notExpired && i < a_items.length)
            {
                if ((string)a_items[i] == "Drug00")
                {
                    a_content[24] = "Immune";
                    b_notExpired = false;
                }
                i = (i + 1);
            }
        }
        a_content[4] = a_name;
        a_content[6] = a_counter;
        profile.horsesProperties[ai_horseIdx] = a_content.join(",");	
        profile.b_ready = true;
    }

    /// <summary>
    /// Fills `o_competitors` with the player's horse at index 0 and nine random rivals. It scores
    /// each horse on the derby's stat columns, ranks the horses, and rescales every score to a
    /// percentage of the best one.
    /// </summary>
    public void GenerateCompetitors(string as_derbyName)
    {
        Array a_content = new Array();
        string[] s_horseProperties = null;
        string[] s_items = null;
        int i_level = default(int);
        float f_highestSum = default(float);
        int i_random = default(int);
        string s_indexConorina = null;
        string s_nameConorina = null;
        bool b_notExpired = true;
        int j = default(int);
        // Stats are read from the record with items applied, but the name comes from the raw
        // record's field 2.
        a_content = profile.horsesProperties[properties.boxIdx].Split(',');
        s_horseProperties = (string[])a_content.ToBuiltin(typeof(string));
        s_horseProperties = properties.GetHorsePropertiesWithItems(s_horseProperties);
        s_items = properties.GetItemProperties(as_derbyName);
        // The derby level sets the rivals' stat base. For example, level 3 gives each stat 200 +
        // 20..100, so 220 to 300.
        i_level = int.Parse(s_items[11]);
        o_competitors.Clear();
        o_competitors[0] = new competitorHorse();
        RuntimeServices.SetProperty(o_competitors[0], "b_playerHorse", true);
        RuntimeServices.SetProperty(o_competitors[0], "s_name", a_content[2]);
        RuntimeServices.SetProperty(o_competitors[0], "i_relax", int.Parse(s_horseProperties[13]));
        RuntimeServices.SetProperty(o_competitors[0], "i_mood", int.Parse(s_horseProperties[14]));
        RuntimeServices.SetProperty(o_competitors[0], "f_strength", float.Parse(s_horseProperties[15]));
        RuntimeServices.SetProperty(o_competitors[0], "f_speed", float.Parse(s_horseProperties[16]));
        RuntimeServices.SetProperty(o_competitors[0], "f_stamina", float.Parse(s_horseProperties[17]));
        RuntimeServices.SetProperty(o_competitors[0], "f_dexterity", float.Parse(s_horseProperties[18]));
        RuntimeServices.SetProperty(o_competitors[0], "f_reflex", float.Parse(s_horseProperties[19]));
        RuntimeServices.SetProperty(o_competitors[0], "f_itemsModifier", 1.0f);
        RuntimeServices.SetProperty(o_competitors[0], "f_summary", 0.0f);
        RuntimeServices.SetProperty(o_competitors[0], "i_bet1", 0);
        RuntimeServices.SetProperty(o_competitors[0], "i_bet2", 0);
        RuntimeServices.SetProperty(o_competitors[0], "i_derbyResult", 1);
        RuntimeServices.SetProperty(o_competitors[0], "i_realResult", 1);
        RuntimeServices.SetProperty(o_competitors[0], "i_lastEventID", -1);
        // The nine rivals fill indices 1 to 9, so the field always has ten horses.
        for (int i = 1; i < 10; i = (i + 1))
        {
            o_competitors[i] = new competitorHorse();
            RuntimeServices.SetProperty(o_competitors[i], "b_playerHorse", false);
            b_notExpired = true;
            // Redraws a name until it differs from every name already in the field, including the
            // player's horse.
            while (b_notExpired)
            {
                b_notExpired = false;
                i_random = UnityEngine.Random.Range(0, 30);
                // Pads the number to two digits: 5 gives "05", and 17 gives "017", which is
                // trimmed to "17". Names therefore come from keys HorseName00 to HorseName29.
                s_indexConorina = "0" + i_random;
                s_indexConorina = s_indexConorina.Substring((s_indexConorina.Length - 2), 2);
                s_nameConorina = dictionary.GetWord("HorseName" + s_indexConorina, profile.language, 2);
                for (j = 0; j <= i; j = (j + 1))
                {
                    if (((competitorHorse)o_competitors[j]).s_name == s_nameConorina)
                        b_notExpired = true;
                }
            }
            RuntimeServices.SetProperty(o_competitors[i], "s_name", s_nameConorina);
            RuntimeServices.SetProperty(o_competitors[i], "i_relax", 10000000);
            RuntimeServices.SetProperty(o_competitors[i], "i_mood", 10000000);
            // `Random.Range` with integers excludes the upper bound, so the random part is 20 to
            // 100.
            RuntimeServices.SetProperty(o_competitors[i], "f_strength", ((i_level - 1) * 100) + UnityEngine.Random.Range(20, 101));
            RuntimeServices.SetProperty(o_competitors[i], "f_speed", ((i_level - 1) * 100) + UnityEngine.Random.Range(20, 101));
            RuntimeServices.SetProperty(o_competitors[i], "f_stamina", ((i_level - 1) * 100) + UnityEngine.Random.Range(20, 101));
            RuntimeServices.SetProperty(o_competitors[i], "f_dexterity", ((i_level - 1) * 100) + UnityEngine.Random.Range(20, 101));
            RuntimeServices.SetProperty(o_competitors[i], "f_reflex", ((i_level - 1) * 100) + UnityEngine.Random.Range(20, 101));

            // The float overload includes both bounds, so rivals get a score factor between 1.0
            // and 1.1, while the player's horse keeps 1.0.
            RuntimeServices.SetProperty(o_competitors[i], "f_itemsModifier", UnityEngine.Random.Range(1.0f, 1.1f));
            RuntimeServices.SetProperty(o_competitors[i], "f_summary", 0.0f);
            RuntimeServices.SetProperty(o_competitors[i], "i_bet1", 0);
            RuntimeServices.SetProperty(o_competitors[i], "i_bet2", 0);
            RuntimeServices.SetProperty(o_competitors[i], "i_derbyResult", 1);
            RuntimeServices.SetProperty(o_competitors[i], "i_realResult", 1);
            RuntimeServices.SetProperty(o_competitors[i], "i_lastEventID", -1);
        }

        // A derby's columns 15 to 19 select which of the five stats count; "0" excludes that stat
        // from the sum.
        for (int i = 0; i < 10; i = (i + 1))
        {
            if (s_items[15] != "0")
                RuntimeServices.SetProperty(o_competitors[i], "f_summary", ((competitorHorse)o_competitors[i]).f_summary + ((competitorHorse)o_competitors[i]).f_strength);
            if (s_items[16] != "0")
                RuntimeServices.SetProperty(o_competitors[i], "f_summary", ((competitorHorse)o_competitors[i]).f_summary + ((competitorHorse)o_competitors[i]).f_speed);
            if (s_items[17] != "0")
                RuntimeServices.SetProperty(o_competitors[i], "f_summary", ((competitorHorse)o_competitors[i]).f_summary + ((competitorHorse)o_competitors[i]).f_stamina);
            if (s_items[18] != "0")
                RuntimeServices.SetProperty(o_competitors[i], "f_summary", ((competitorHorse)o_competitors[i]).f_summary + ((competitorHorse)o_competitors[i]).f_dexterity);
            if (s_items[19] != "0")
                RuntimeServices.SetProperty(o_competitors[i], "f_summary", ((competitorHorse)o_competitors[i]).f_summary + ((competitorHorse)o_competitors[i]).f_reflex);
            // The item modifier is applied to the summed stats. For example, 1000 points times
            // 1.05 gives 1050.
            RuntimeServices.SetProperty(o_competitors[i], "f_summary", ((competitorHorse)o_competitors[i]).f_summary * ((competitorHorse)o_competitors[i]).f_itemsModifier);
        }

        for (int i = 0; i < 10; i = (i + 1))
        {
            // Place is 1 plus the number of horses with a strictly higher score, so tied horses
            // share a place.
            for (j = 0; j < 10; j = (j + 1))
                if (!(i == j) && ((competitorHorse)o_competitors[i]).f_summary < ((competitorHorse)o_competitors[j]).f_summary) { RuntimeServices.SetProperty(o_competitors[i], "i_derbyResult", ((competitorHorse)o_competitors[i]).i_derbyResult + 1); RuntimeServices.SetProperty(o_competitors[i], "i_realResult", ((competitorHorse)o_competitors[i]).i_realResult + 1); }
            f_highestSum = (f_highestSum < ((competitorHorse)o_competitors[i]).f_summary ? ((competitorHorse)o_competitors[i]).f_summary : f_highestSum);

        }
        // Rescales to a percentage of the best score. For example, with a top score of 1500, a
        // score of 1200 becomes 80 and the leader becomes 100. Event deltas of up to 15 therefore
        // act on a 0 to 100 scale.
        for (int i = 0; i < 10; i = (i + 1))
            RuntimeServices.SetProperty(o_competitors[i], "f_summary", ((competitorHorse)o_competitors[i]).f_summary / (f_highestSum / 100));
    }
	
    /// <summary>
    /// Coroutine that simulates the race on `o_competitors`, re-ranks the horses, applies the
    /// clover and weather bonuses, and then, while the window is open, narrates the player's events
    /// and the final places at timed intervals.
    /// </summary>
    public IEnumerator ApplyRandomEvents()
    {
        s_derbyEvents.Clear();

        int i_events = 0;
        string[] s_horseProperties = null;
        Array a_eventsText = null;

        Array a_events = new Array();
        // Every horse gets 3 events, so `i_events` totals 30.
        for (int i = 0; i < 10; i = (i + 1))
        {
            a_events.Add(3);
            i_events = (i_events + (int)a_events[i]);
        }
        Array a_randHorse = new Array();
        // Builds three rounds, each a random order of all horses that still have events left. With
        // 3 events each, `a_randHorse` holds three shuffled passes over the ten horses.
        for (int j = 1; j < 4; j = (j + 1))
        {
            Array a_buffer = new Array();
            for (int i = 0; i < 10; i = (i + 1))
            {
                if ((int)a_events[i] >= j)
                    a_buffer.Add(i);
            }
            int i_random = 0;
            while (a_buffer.length > 0)
            {
                i_random = UnityEngine.Random.Range(0, a_buffer.length);
                a_randHorse.Add(RuntimeServices.UnboxInt32(a_buffer[i_random]));
                a_buffer.RemoveAt(i_random);
            }
        }
        // Applies the 30 events in that order. At steps 0, 5, 10, 15, 20 and 25 it logs the
        // player's current position as a third field.
        for (int j = 0; j < i_events; j = (j + 1))
        {
            RandomDerbyEvent(RuntimeServices.UnboxInt32(a_randHorse[j]));

            if (j % 5 == 0)
                s_derbyEvents.Add("ECurrent,0," + GetHorsePosition(0));
        }

        // Recomputes places from the changed scores with the same tie rule as
        // `GenerateCompetitors`.
        for (int i = 0; i < 10; i = (i + 1))
        {
            int i_place = 1;
            for (int j = 0; j < 10; j = (j + 1))
                if (i != j && ((competitorHorse)o_competitors[i]).f_summary < ((competitorHorse)o_competitors[j]).f_summary)
                    i_place = (i_place + 1);
            RuntimeServices.SetProperty(o_competitors[i], "i_realResult", i_place);

        }

        // A clover is used up by this race even when the player already finishes first.
        if (profile.b_clover)
        {
            profile.b_clover = false;
            if (((competitorHorse)o_competitors[0]).i_realResult > 1)
            {
                // `SwapCompetitors` swaps only places, not scores, so the player moves up exactly
                // one place. If no horse holds that place, `FindCompetitor` returns 10.
                int i_from = FindCompetitor(((competitorHorse)o_competitors[0]).i_realResult - 1);
                SwapCompetitors(0, i_from);
                s_derbyEvents.Add("EClover," + 0);
            }
        }

        string s_horseType = null;
        string s_superHorseType = null;
        s_horseProperties = profile.horsesProperties[properties.boxIdx].Split(',');
        s_horseType = s_horseProperties[1];
        s_superHorseType = properties.GetItemProperty(s_derbyWeather, "superHorseType");
        // The weather bonus applies when the horse's type (field 1) equals the weather item's
        // super horse type. It runs after the clover, so both together can lift the player by two
        // places.
        if (s_horseType == s_superHorseType && ((competitorHorse)o_competitors[0]).i_realResult > 1)
        {
            int i_from = FindCompetitor(((competitorHorse)o_competitors[0]).i_realResult - 1);
            SwapCompetitors(0, i_from);
            s_derbyEvents.Add("EWeather," + 0);
        }
        // Starts a fresh four-line buffer for this narration.
        a_eventsText = new string[] { string.Empty, string.Empty, string.Empty, string.Empty };
        foreach (object o_event in s_derbyEvents)
        {
            s_horseProperties = ((string)o_event).Split(',');
            i_events = UnityBuiltins.parseInt(s_horseProperties[1]);
            // Only entries whose second field is 0, the player's horse, are narrated, and none
            // once the window has been closed.
            if (i_events == 0 && b_showDerbyDescription)
            {
                if (b_showDerbyDescription)
                    yield return new WaitForSeconds(2);

                // Drops the last two characters of the story name to build the text keys; "Abc01",
                // for example, gives "Abc".
                string s_name = s_stories[i_idx * 6].Substring(0, s_stories[i_idx * 6].Length - 2);// derby name
                string s_action = dictionary.GetWord("E" + s_name + "Temp0" + UnityEngine.Random.Range(0, 5), profile.language, 3);// event
                string s_trenerName = ((competitorHorse)o_competitors[0]).s_name;
                // Replaces the '&' and the two characters after it with the player's horse name.
                int i_start = s_action.IndexOf('&');
                if (i_start > -1)
                    s_action = s_action.Substring(0, i_start) + s_trenerName + s_action.Substring(i_start + 3, s_action.Length - i_start - 3);
                a_eventsText.Shift();
                a_eventsText.Add(s_action);
                s_eventsText = a_eventsText;

                // The first field of the event entry is itself the dictionary key of the
                // description.
                s_derbyEventsDescription = dictionary.GetWord(s_horseProperties[0], profile.language, 3);
                if (b_showDerbyDescription)
                    yield return new WaitForSeconds(2);

                // "&H1" is replaced with the player's horse name.
                i_start = s_derbyEventsDescription.IndexOf("&H1");
                if (i_start > -1)
                    s_derbyEventsDescription = s_derbyEventsDescription.Substring(0, i_start) + s_trenerName + s_derbyEventsDescription.Substring(i_start + 3, s_derbyEventsDescription.Length - i_start - 3);
                // Three-field entries carry a position number or a second horse name, which
                // replaces the next '&' marker and its two following characters.
                if (s_horseProperties.Length == 3)
                {
                    i_start = s_derbyEventsDescription.IndexOf("&");
                    if (i_start > -1)
                        s_derbyEventsDescription = s_derbyEventsDescription.Substring(0, i_start) + s_horseProperties[2] + s_derbyEventsDescription.Substring(i_start + 3, s_derbyEventsDescription.Length - i_start - 3);
                }
                a_eventsText.Shift();
                a_eventsText.Add(s_derbyEventsDescription);
                s_eventsText = a_eventsText;
            }
        }
        // Announces results from 10th place up to 1st, one place every 3 seconds. Tied horses are
        // listed under the same place.
        if (b_showDerbyDescription)
        {
            yield return new WaitForSeconds(3);
            a_eventsText.Shift();
            a_eventsText.Add(dictionary.GetWord("M_DerbyResult", profile.language, 2));
            s_eventsText = a_eventsText;
            for (int i_place = 10; i_place >= 1; i_place = (i_place - 1))
            {
                if (b_showDerbyDescription)
                {
                    yield return new WaitForSeconds(3);

			        for(int i=0;i<=9;i=(i+1))
				        if(((competitorHorse)o_competitors[i]).i_realResult==i_place)
				        {
					        a_eventsText.Shift();
					        a_eventsText.Add(dictionary.GetWord("M_Place" + i_place, profile.language, 2) + " " + ((competitorHorse)o_competitors[i]).s_name);
					        s_eventsText = a_eventsText;
				        }

                    // After the loop ends at place 1, the icon shown is the icon of the last place
                    // announced.
                    switch(i_place)
                    {
                        case 1:
                            t_resultIcon = t_place1Icon;
                            break;
                        case 2:
                            t_resultIcon = t_place2Icon;
                            break;
                        case 3:
                            t_resultIcon = t_place3Icon;
                            break;
                        case 4:
                            t_resultIcon = t_place4Icon;
                            break;
                        case 5:
                            t_resultIcon = t_place5Icon;
                            break;
                        case 6:
                            t_resultIcon = t_place6Icon;
                            break;
                        case 7:
                            t_resultIcon = t_place7Icon;
                            break;
                        case 8:
                            t_resultIcon = t_place8Icon;
                            break;
                        case 9:
                            t_resultIcon = t_place9Icon;
                            break;
                        case 10:
                            t_resultIcon = t_place10Icon;
                            break;
                    }
                }
            }
        }

        // This final pause always runs, even when the window was closed earlier, before the window
        // flag is cleared.
        yield return new WaitForSeconds(3);

        b_showDerbyDescription = false;
    }
	
    /// <summary>
    /// Applies one random event to a horse, changing its score, and logs it, plus an overtaking
    /// entry when another horse's score lies between the old and new value.
    /// </summary>
    public void RandomDerbyEvent(int ai_horseID)
    {
        int i_eventID = default(int);
        int i_horseID = default(int);

        string[] stats = null;
        int i_stat = default(int);
        int i_higher = default(int);
        float f_newSummary = default(float);
        int i_lower = default(int);
        string s_eventText = null;

        // Draws an ID from 0 to 14 and redraws while its group equals the group of the horse's
        // previous event. The initial ID of -1 is in its own group, so the first draw is always
        // accepted.
        i_eventID = UnityEngine.Random.Range(0, 15);
        while (GetEventType(((competitorHorse)o_competitors[ai_horseID]).i_lastEventID) == GetEventType(i_eventID))
            i_eventID = UnityEngine.Random.Range(0, 15);
        RuntimeServices.SetProperty(o_competitors[ai_horseID], "i_lastEventID", i_eventID);
        i_horseID = ai_horseID;

        // Reads the delta from the event table. For example, ID 2 gives "-10".
        stats = s_allDerbyEvents[i_eventID].Split(',');
        i_stat = UnityBuiltins.parseInt(stats[1]);

        // `i_higher` and `i_lower` bound the move from old to new score as integers, for
        // `SearchCompetitorBetween`.
        f_newSummary = ((competitorHorse)o_competitors[i_horseID]).f_summary + i_stat;
        i_higher = RuntimeServices.UnboxInt32(f_newSummary > ((competitorHorse)o_competitors[i_horseID]).f_summary ? f_newSummary : ((competitorHorse)o_competitors[i_horseID]).f_summary);
        i_lower = RuntimeServices.UnboxInt32(f_newSummary > ((competitorHorse)o_competitors[i_horseID]).f_summary ? ((competitorHorse)o_competitors[i_horseID]).f_summary : f_newSummary);
        RuntimeServices.SetProperty(o_competitors[i_horseID], "f_summary", ((competitorHorse)o_competitors[i_horseID]).f_summary + i_stat);

        s_eventText = s_stories[i_idx * 6].Substring(0, s_stories[i_idx * 6].Length - 2);
        // The entry has the form "E" + ID + short derby name + delta + "," + horse. For example,
        // ID 12 for horse 4 in "Abc01" gives "E12Abc10,4".
        s_derbyEvents.Add("E" + i_eventID + s_eventText + stats[1] + "," + i_horseID);
        // A delta of 0 makes both bounds equal, so no horse can lie strictly between them and no
        // overtaking entry is added.
        if (SearchCompetitorBetween(i_horseID, i_higher, i_lower))
        {
            // A negative delta logs "Forward" and a positive one logs "Backward", each naming
            // `s_secondHorseName` as the third field.
            if (i_stat < 0)
                s_derbyEvents.Add("E" + s_eventText + "Forward," + i_horseID + "," + s_secondHorseName);
            if (i_stat > 0)
                s_derbyEvents.Add("E" + s_eventText + "Backward," + i_horseID + "," + s_secondHorseName);
        }
    }

    /// <summary>
    /// Groups event IDs so that `RandomDerbyEvent` avoids repeating the same kind twice for one
    /// horse. Any ID above 14 returns null.
    /// </summary>
    public string GetEventType(int ai_eventID)
    {
        string functionReturnValue = null;
        if (ai_eventID < 0)
            functionReturnValue = "--";
        if (ai_eventID >= 0 && ai_eventID <= 5)
            functionReturnValue = "-";
        if (ai_eventID >= 6 && ai_eventID <= 8)
            functionReturnValue = "0";
        if (ai_eventID >= 9 && ai_eventID <= 14)
            functionReturnValue = "+";
        return functionReturnValue;
    }

    /// <summary>
    /// Exchanges only the places of two competitors; their scores stay as they are.
    /// </summary>
    public void SwapCompetitors(int ai_idx1, int ai_idx2)
    {
        int i_val = default(int);
        i_val = ((competitorHorse)o_competitors[ai_idx1]).i_realResult;
        RuntimeServices.SetProperty(o_competitors[ai_idx1], "i_realResult", ((competitorHorse)o_competitors[ai_idx2]).i_realResult);
        RuntimeServices.SetProperty(o_competitors[ai_idx2], "i_realResult", i_val);
    }

    /// <summary>
    /// Returns the first competitor index holding `ai_place`, or 10 when no competitor does.
    /// </summary>
    public int FindCompetitor(int ai_place)
    {
        int functionReturnValue = default(int);
        functionReturnValue = 0;
        while (functionReturnValue < 10 && ((competitorHorse)o_competitors[functionReturnValue]).i_realResult != ai_place)
            functionReturnValue = (functionReturnValue + 1);
        return functionReturnValue;
    }

    /// <summary>
    /// Handles the answer to a story prompt. A yes starts `Apply` only if `ApplyEnabled` passes,
    /// and a yes that fails the checks leaves the story selectable again.
    /// </summary>
    public void SetAnswer(bool ab_answer)
    {
        if (ab_answer)
        {
            if (ApplyEnabled())
            {
                StartCoroutine(Apply());
                // Marking the story as selected stops `ShowWindow` from opening another prompt
                // while `Apply` runs.
                b_selected = true;
            }
            else
                b_selected = false;
        }
        else
            b_selected = false;

        b_showstory = false;
        
    }

    public void SetDerbyWeather(string as_weather)
    {
        s_derbyWeather = as_weather;
    }

    /// <summary>
    /// Builds the prompt text for quests, derbies or training and sends it to the tutorial object,
    /// registering this object as the caller. It does nothing without a horse, without stories, or
    /// after a story has been accepted.
    /// </summary>
    public void ShowWindow(string as_type)
    {
        competitorHorse[] a_competitors = null;
        string s_message = null;
		bool b_questCompleted = default(bool);

        if ((properties.g_horse != null && s_stories.Length > 0 && !b_selected))
        {
            switch (as_type)
            {
                case "SelectQuest":
                    // Stays false for quests that are completed by default; only other quests look
                    // up their completion state.
                    if (!properties.GetDefaultCompletedQuest(s_stories[i_idx * 6]))
						b_questCompleted = properties.GetCompletedQuest(s_stories[i_idx * 6]);
					
                    s_message = dictionary.GetWord("M_Quest", profile.language, 2) + ";";
                    s_message = s_message + s_stories[i_idx * 6 + 2] + ";" + s_stories[i_idx * 6 + 3] + ";" + b_questCompleted;

                    go_tutorial.SendMessage("InitSelectQuest", s_message);
                    go_tutorial.SendMessage("RegisterCaller", gameObject);
                    break;
                case "SelectDerby":
                    // Builds a new field every time a derby prompt opens, so rivals and their
                    // scores change with each prompt.
                    GenerateCompetitors(s_stories[i_idx * 6]);
                    a_competitors = (competitorHorse[])o_competitors.ToBuiltin(typeof(competitorHorse));
					
	                go_tutorial.SendMessage("RegisterCompetitors", a_competitors);
					
                    s_message = dictionary.GetWord("M_Derby", profile.language, 2) + ";";
                    s_message = s_message + s_stories[i_idx * 6 + 2] + ";" + s_stories[i_idx * 6 + 3];

                    go_tutorial.SendMessage("InitSelectDerby", s_message);
                    go_tutorial.SendMessage("RegisterCaller", gameObject);
                    break;
                case "SelectTraining":
                    s_message = dictionary.GetWord("M_Training", profile.language, 2) + ";";
                    s_message = s_message + dictionary.GetWord("M_" + s_stories[i_idx * 6], profile.language, 2) + ";";
                    s_message = s_message + s_stories[i_idx * 6 + 3];

                    go_tutorial.SendMessage("InitSelectTraining", s_message);
                    go_tutorial.SendMessage("RegisterCaller", gameObject);
                    break;
            }
            // Records that a prompt has been shown, which `Refresh` uses to decide whether to
            // generate competitors.
            b_showstory = true;
        }
    }

    /// <summary>
    /// Returns true if any other horse's score lies strictly between `ai_to` and `ai_from`. If
    /// several do, the name kept is that of the highest-indexed match.
    /// </summary>
    public bool SearchCompetitorBetween(int ai_horseID, int ai_from, int ai_to)
    {
        bool b_result = false;
        for (int i = 0; i < 10; i = (i + 1))
        {
            if (!(i == ai_horseID) && ((competitorHorse)o_competitors[i]).f_summary < ai_from && ((competitorHorse)o_competitors[i]).f_summary > ai_to)
            {
                s_secondHorseName = ((competitorHorse)o_competitors[i]).s_name;
                b_result = true;
            }
        }
        return b_result;
    }

    /// <summary>
    /// Gives a place as 1 plus the number of horses with a strictly higher score. For example, if 3
    /// horses score higher, the result is 4.
    /// </summary>
    public int GetHorsePosition(int ai_horseID)
    {
        int functionReturnValue = default(int);
        
        functionReturnValue = 1;
        for (int i = 0; i < 10; i = (i + 1))
        {
            if (ai_horseID != i && ((competitorHorse)o_competitors[ai_horseID]).f_summary < ((competitorHorse)o_competitors[i]).f_summary)
                functionReturnValue = (functionReturnValue + 1);
        }
        return functionReturnValue;
    }
}
