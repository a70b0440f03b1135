/*
 * Runs the horse-selection strip at the bottom of the screen and the horse model shown in the
 * scene, both in the stable and in other buildings such as the gate. Each horse is a
 * comma-separated record in profile.horsesProperties, in slots 1 to 12. GetNextHorse walks those
 * slots with wrap-around, stores the chosen slot in the shared profile component's boxIdx, and
 * spawns the model and its items through ShowHorse and ShowItems. Outside the stable, ChangeHorse
 * runs HorseOut and then HorseIn; these set the lerp counters that Update uses to walk the model
 * between three marker objects. In the stable, a fade hides an instant swap instead. OnGUI reads
 * the current record on every call to draw the name, mood and relax bars, while b_enableMenu locks
 * the previous and next buttons during any transition.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class horseSelect : MonoBehaviour {

	private GameObject prof;
	private profile properties;
	
	public bool b_gui = true;
	public bool b_select = true;
	
	private GameObject go_shopOrStory;
	
	private GameObject go_boxCollider;
	
	/// <summary>
	/// Holds the item objects that ShowItems instantiated, each at its position in the item list,
	/// so that the next ShowItems call can destroy them all.
	/// </summary>
	private UnityScript.Lang.Array go_items = new UnityScript.Lang.Array();
	
	//--- horse GameObject In and Out positions
	private GameObject go_horseRootStart;
	private GameObject go_horseRootCenter;
	private GameObject go_horseRootEnd;
	
	// Change Horse position in and out lerps
	private float f_outLerp;
	/// <summary>
	/// Both counters run down from 1 to 0 in Update over f_time seconds. f_time is the marker
	/// distance divided by 1 for an ill horse or by 1.6 otherwise, so a distance of 8 gives 8 s
	/// when ill and 5 s when healthy.
	/// </summary>
	private float f_inLerp;
	private float f_time;
	
	/// <summary>
	/// True while a newly spawned horse has not yet arrived at the center marker; Update clears it
	/// on arrival.
	/// </summary>
	private bool b_newHorse = true;
	private bool b_enableMenu = true;
	
	public GUISkin skin;
	public Texture t_nameBar;
	public Texture t_nameBox;
	public Texture t_goldBar;
	public Texture t_orangeBar;
	public Texture t_cyanBar;
	
	private GameObject go_clock;
	
	private bool b_showHorseInfo;
	private string s_horseDescription;
	
	private int i_mood;
	private int i_relax;
	
	public GameObject go_grownupParticle;
	
	private GameObject go_coltStone;
	
	/// <summary>
	/// Set whenever the shown horse changes or the mouse newly enters the name label, so OnGUI
	/// rebuilds s_description once rather than on every GUI call.
	/// </summary>
	private bool b_description = true;
	private string[] s_description;
	
	private GameObject go_table;
	private bool b_firstHit = true;
	
	private string s_infoLabel;
	
	private GameObject go_horseFade;
	
	/// <summary>
	/// Mood flash state: f_lerp climbs to 1 and falls back to 0, tinting the mood bar from white to
	/// red, and i_moodOld catches up with i_mood only when the flash ends.
	/// </summary>
	private bool b_moodFlash = false;
	private bool b_moodFlashIn = false;
	private bool b_moodFlashOut = false;
	private int i_moodOld;
	private float f_lerp;

	private Matrix4x4 tRotation;

	private GameObject go_derby;
	private GameObject go_quest;
	
	/// <summary>
	/// Lets Update send RunIdles only once per walk-in.
	/// </summary>
	private bool b_beforeIn = true;
	private string s_prevHorseTooltip;
	private string s_nextHorseTooltip;
	/// <summary>
	/// Each tooltip flag records whether its tooltip is shown, so SetTooltip fires only when the
	/// mouse enters or leaves an area, not on every GUI call.
	/// </summary>
	private bool b_prevHorseTooltip = false;
	private bool b_nextHorseTooltip = false;
	private string s_moodTooltip;
	private string s_relaxTooltip;
	private bool b_moodTooltip = false;
	private bool b_relaxTooltip = false;
	private bool b_ill = false;
	private bool b_horseTooltip = false;
	private string s_horseTooltip;
	
	/// <summary>
	/// Start is a coroutine so that the stable setup can wait for the scene before touching the box
	/// objects.
	/// </summary>
	public IEnumerator Start () {
		prof = GameObject.Find("profile");
		properties = prof.GetComponent(typeof(profile)) as profile;
		
		go_boxCollider = GameObject.Find("/Inside/InsideBuilding/Horse");
		
		
		go_table = GameObject.Find("Table");
		
		go_horseFade = GameObject.Find("HorseFade");
		
		s_infoLabel = dictionary.GetWord("M_Info", profile.language, 2);
		
		if (profile.currentBuilding == "Stable") {
			yield return new WaitForSeconds(0.5f);
		
			// A slot starting with "Empty" gets the placeholder items and the box collider; any
			// other slot hides the collider.
			if (profile.horsesProperties[properties.boxIdx].StartsWith("Empty"))
				ShowEmptyBoxCollider(0);
			else
				ShowEmptyBoxCollider(1);
		
			// save the stone gameobject in this class
			go_coltStone = GameObject.Find("/Inside/InsideBuilding/Stone");
			// The stone stays hidden until GetNextHorse lands on a colt.
			go_coltStone.active = false;
		}
		
		
		// The current shop or story
		go_shopOrStory = GameObject.Find("Shop");
		if (go_shopOrStory == null)
			go_shopOrStory = GameObject.Find("Story");
		
		// game objects with position needed to animate all horses coming in and going out
		go_horseRootStart = GameObject.Find("HorseRootStart");
		go_horseRootCenter = GameObject.Find("HorseRootCenter");
		go_horseRootEnd = GameObject.Find("HorseRootEnd");
		
		// Derby
		go_derby = GameObject.Find("Derby");
		go_quest = GameObject.Find("Quest");
		
		//retrieves the current horse info
		if (profile.horsesProperties[properties.boxIdx].Length > 0) {
			// A non-empty field 8 marks the horse as ill. Ill horses walk at 1 unit per second
			// instead of 1.6, which lengthens f_time.
			string[] as_horse_var = profile.horsesProperties[properties.boxIdx].Split(","[0]);
			b_ill = as_horse_var[8] != string.Empty;
		}
		
		// At the gate, the derby and quest objects stay hidden until the first horse finishes
		// walking in; Update re-enables them then.
		if (profile.currentBuilding == "Gate") {
			go_derby.active = false;
			go_quest.active = false;
		}
		
		//calculates the delay to exec next methods to fit animations
		if (go_horseRootCenter != null)
		{
			float distance = Vector3.Distance(go_horseRootStart.transform.position, go_horseRootCenter.transform.position);
			if (b_ill)
				f_time = distance / 1f;
			else
				f_time = distance / 1.6f;
		}
		
		// With a single horse there is nothing to cycle to, so the buttons stay locked. In the
		// stable, the lock also needs properties.i_boxNumber to be 1.
		if (properties.horseNumber == 1 && profile.currentBuilding != "Stable")
			b_enableMenu = false;
		
		if (properties.horseNumber == 1 && profile.currentBuilding == "Stable") {
			if (properties.i_boxNumber == 1)
				b_enableMenu = false;
		}
			
		
		// get first horse
		Invoke("GetActualHorse",0.5f);
		
		// In the stable, the Invoke above fires about 1 s after Start began (a 0.5 s wait plus a
		// 0.5 s delay). This 0.55 s wait therefore ends just after GetActualHorse has spawned the
		// model, so RunIdles reaches the new horse.
		if (profile.currentBuilding == "Stable") {
			yield return new WaitForSeconds(0.55f);
				
			if (properties.g_horse != null)
				properties.g_horse.SendMessage("RunIdles",true);
		}
				
		s_prevHorseTooltip = dictionary.GetWord("T_Previous", profile.language, 2);
		s_nextHorseTooltip = dictionary.GetWord("T_Next", profile.language, 2);
		s_moodTooltip = dictionary.GetWord("T_Mood", profile.language, 2);
		s_relaxTooltip = dictionary.GetWord("T_Relax", profile.language, 2);
		s_horseTooltip = dictionary.GetWord("T_HorseInfo", profile.language, 2);
	}
	
	public void Update () {
		
		// In the stable, horses appear by fading, so the walk animation is skipped entirely.
		if (profile.currentBuilding != "Stable") {
			if (properties.g_horse != null) {
				// During the walk-out, t runs from 1 down to 0, so the horse moves linearly from
				// the center marker toward the end marker.
				if (f_outLerp > 0) {
					f_outLerp -= Time.deltaTime / f_time;
					properties.g_horse.transform.position = Vector3.Lerp(go_horseRootEnd.transform.position, go_horseRootCenter.transform.position, f_outLerp);
					properties.g_horse.transform.rotation = Quaternion.Lerp(go_horseRootEnd.transform.rotation, go_horseRootCenter.transform.rotation, f_outLerp);
				}
				
				// During the walk-in, a Hermite curve of 1-f_inLerp eases from 0 to 1, so the
				// horse slows as it reaches the center marker from the start marker.
				if (f_inLerp > 0) {
					f_inLerp -= Time.deltaTime / f_time;
					float hermiteValue = Mathfx.Hermite (0, 1, 1-f_inLerp);
					properties.g_horse.transform.position = Vector3.Lerp(go_horseRootStart.transform.position, go_horseRootCenter.transform.position, hermiteValue);
					properties.g_horse.transform.rotation = Quaternion.Lerp(go_horseRootStart.transform.rotation, go_horseRootCenter.transform.rotation, hermiteValue);
				}
			
				// f_inLerp drops by 1/f_time each second, so it reaches 0.3/f_time about 0.3 s
				// before arrival whatever the distance. For example, f_time 5 triggers this at
				// 0.06.
				if (f_inLerp <= 0.3f/f_time && b_beforeIn && b_newHorse) {
					b_beforeIn = false;
					properties.g_horse.SendMessage("RunIdles", true);
				}
			
				// On arrival the menu is unlocked, and the gate objects hidden by HorseOut or
				// Start come back.
				if (f_inLerp <= 0 && b_newHorse) {
					b_newHorse = false;
					b_enableMenu = true;
					b_beforeIn = true;
					
					if (profile.currentBuilding == "Gate") {
						go_derby.active = true;
						go_quest.active = true;
					}
				}
            }
		
			// This check runs every frame, so outside the stable a single horse keeps the buttons
			// locked even after the arrival unlock.
			if (properties.horseNumber == 1)
				b_enableMenu = false;
		
		}
	}
	
	public void OnGUI () {
		string[] as_horse_var = null;
		Rect horseNameRect = new Rect();
		
		if (b_gui) {
			GUI.depth = 20;
		
			// as_horse_var stays null for an empty slot or one starting with "Empty"; every later
			// use of it sits behind the same two checks.
			if (!profile.horsesProperties[properties.boxIdx].StartsWith("Empty"))
				if (profile.horsesProperties[properties.boxIdx] != string.Empty)
					as_horse_var = profile.horsesProperties[properties.boxIdx].Split(","[0]);
			
			if (b_showHorseInfo)
			{
				GUI.skin = null;
				
				// The description is built lazily on the first draw after the flag is set, not on
				// every GUI event.
				if (b_description) {
					b_description = false;
					s_description = GetHorseDescription(as_horse_var);
				}
				
				guiGlobal.InfoWindow2(new Rect(Screen.width/2 - 190, Screen.height - 229, 380, 200), s_description);
			}
			
			GUI.skin = skin;
			// The group is a 1024x128 strip centered along the bottom edge, and every rect below
			// is relative to it.
			GUI.BeginGroup(new Rect((Screen.width/2) - 512,Screen.height - 128,1024,128));
				
			Graphics.DrawTexture(new Rect(297,20,430,68), t_nameBox);
			Graphics.DrawTexture(new Rect(304,96,416,16), t_goldBar);
			
			// Greys out the previous and next buttons while a transition or the single-horse rule
			// has locked the menu.
			GUI.enabled = b_enableMenu;
			
			if (b_select) 
			{
				// A click locks the menu, clears the held item and icon, and starts ChangeHorse
				// with -1; the transition that follows unlocks the menu again.
				if (GUI.Button(new Rect(300,22,54,54), string.Empty, "buttonPrev")) {
					b_enableMenu = false;
	            	mouseCursor.SetCursor("DefaultCursor_icon");
	            	properties.o_currentIcon.Clear();
                	properties.o_currentItem.Clear();
					StartCoroutine(ChangeHorse(-1));
				}
				
				if (profile.b_tutorial) {
					Rect prevHorse = new Rect(300,22,54,54);
					if (prevHorse.Contains(Event.current.mousePosition) && !b_prevHorseTooltip) {
					mouseCursor.SetTooltip(true, s_prevHorseTooltip);
					b_prevHorseTooltip = true;
				}
				if (!prevHorse.Contains(Event.current.mousePosition) && b_prevHorseTooltip) {
					mouseCursor.SetTooltip(false, string.Empty);
					b_prevHorseTooltip = false;
				}
				}
				
				// This button mirrors the previous one but steps with +1.
				if (GUI.Button(new Rect(670,22,54,54), string.Empty, "buttonNext")) {
					b_enableMenu = false;
	            	mouseCursor.SetCursor("DefaultCursor_icon");
	            	properties.o_currentIcon.Clear();
                	properties.o_currentItem.Clear();
					StartCoroutine(ChangeHorse(1));
				}
				
				if (profile.b_tutorial) {
					Rect nextHorse = new Rect(670,22,54,54);
					if (nextHorse.Contains(Event.current.mousePosition) && !b_nextHorseTooltip) {
					mouseCursor.SetTooltip(true, s_nextHorseTooltip);
					b_nextHorseTooltip = true;
				}
				if (!nextHorse.Contains(Event.current.mousePosition) && b_nextHorseTooltip) {
					mouseCursor.SetTooltip(false, string.Empty);
					b_nextHorseTooltip = false;
				}
				}
			}
			GUI.enabled = true;
			
			// The name and bars are drawn only for adult horses, and for colts only inside the
			// stable.
			if (!profile.horsesProperties[properties.boxIdx].StartsWith("Empty"))
				if (profile.horsesProperties[properties.boxIdx] != string.Empty)
					if (as_horse_var[0] == "Horse" || (as_horse_var[0] == "Colt" && profile.currentBuilding == "Stable")) {
						// Fields 13 and 14 hold relax and mood. Both are divided by 10,000,000 to
						// scale a 176-pixel bar.
						i_relax = int.Parse(as_horse_var[13]);
						i_mood = int.Parse(as_horse_var[14]);
				
						horseNameRect = new Rect(297,30,430,40);
						GUI.Label(horseNameRect, as_horse_var[2], "labelHorseName");
						
						// While the mouse is over the name, the description window shows; each
						// fresh entry (b_firstHit) asks for a rebuild.
						if (horseNameRect.Contains(Event.current.mousePosition))
						{
							b_showHorseInfo = true;
							if (b_firstHit)
								b_description = true;
							b_firstHit = false;
						}
						else
						{
							b_firstHit = true;
							b_showHorseInfo = false;
						}
						
						if (horseNameRect.Contains(Event.current.mousePosition) && !b_horseTooltip && profile.b_tutorial) {
							if (!b_horseTooltip)
								mouseCursor.SetTooltip(true, s_horseTooltip);
							b_horseTooltip = true;
						}
						
						if (!horseNameRect.Contains(Event.current.mousePosition) && b_horseTooltip) {
							b_horseTooltip = false;
							if (profile.b_tutorial)
								mouseCursor.SetTooltip(false, string.Empty);
						}
						
				
						GUI.enabled = true;
				
						// A flash starts whenever mood differs from the value the last flash ended
						// on. This includes the first draw of a horse with nonzero mood, because
						// i_moodOld starts at 0.
						if (!b_moodFlash && i_moodOld != i_mood) {
							b_moodFlash = true;
							b_moodFlashIn = true;
						}
				
						if (b_moodFlashIn) {
							// At 2 per second the flash takes about 0.5 s to rise and 0.5 s to
							// fall.
							f_lerp += Time.deltaTime * 2;
							if (f_lerp >= 1) {
								b_moodFlashIn = false;
								b_moodFlashOut = true;
							}
						}
				
						if (b_moodFlashOut) {
							f_lerp -= Time.deltaTime * 2;
							if (f_lerp <= 0) {
								b_moodFlashOut = false;
								i_moodOld = i_mood;
								b_moodFlash = false;
							}
						}
				
						GUI.color = Color.Lerp(new Color(1,1,1), new Color(1,0,0), f_lerp);
				
						// The mood bar is anchored at its right end, x = 480, and grows leftward.
						// A mood of 5,000,000 gives a width of 88 drawn from x = 392.
						GUI.DrawTexture( new Rect(304+176-(176 * i_mood/10000000f),96, (176 * i_mood / 10000000f), 16), t_orangeBar);
						
						if (profile.b_tutorial) {
							Rect mood = new Rect(304,96,176,16);
							if (mood.Contains(Event.current.mousePosition) && !b_moodTooltip) {
								mouseCursor.SetTooltip(true, s_moodTooltip);
								b_moodTooltip = true;
							}
								
							if (!mood.Contains(Event.current.mousePosition) && b_moodTooltip) {
								mouseCursor.SetTooltip(false, string.Empty);
								b_moodTooltip = false;
							}
						}
						
						// The color is reset so the relax bar and frame are not tinted by the
						// flash.
						GUI.color = new Color(1,1,1);
				
						// The relax bar grows rightward from x = 544; a relax value of 2,500,000
						// gives 44 pixels.
						GUI.DrawTexture(new Rect(544,96,(176 * i_relax ) / 10000000f,16), t_cyanBar);
				
						if (profile.b_tutorial) {
							Rect relax = new Rect(544,96,176,16);
							if (relax.Contains(Event.current.mousePosition) && !b_relaxTooltip) {
								mouseCursor.SetTooltip(true, s_relaxTooltip);
								b_relaxTooltip = true;
							}
							
							if (!relax.Contains(Event.current.mousePosition) && b_relaxTooltip) {
								mouseCursor.SetTooltip(false, string.Empty);
								b_relaxTooltip = false;
							}
						}
					}
			
			// The frame texture is drawn last so it overlays the boxes and bars.
			Graphics.DrawTexture(new Rect(147,0,730,128), t_nameBar);
			
			GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Locks the menu and plays the grown-up particles if they are assigned. After 1 s it re-runs
	/// selection from the current box so the changed record is shown, then unlocks the menu.
	/// </summary>
	public IEnumerator HorseGrownUp () 
	{
		
		SetEnableMenu(false);
		if (go_grownupParticle != null)
			go_grownupParticle.BroadcastMessage("StartPlaying", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1);
		
		GetActualHorse();
		SetEnableMenu(true);
	}
	
	
	public int GetActualHorse () {
		int i_gotoIdx;
		
		b_description = true;
		
		b_newHorse = true;
		
		// The current model is removed before selection, because GetNextHorse spawns a
		// replacement.
		Object.Destroy(properties.g_horse);

		// Passing boxIdx - 1 with direction 1 makes GetNextHorse test the current box first,
		// instead of moving to the next one.
		i_gotoIdx = GetNextHorse(properties.boxIdx - 1, 1);
		// Outside the stable, a result of 1 means a horse is walking in, so the buttons stay
		// locked until Update sees it arrive.
		if (i_gotoIdx == 1 && profile.currentBuilding != "Stable") 
			b_enableMenu = false;
		
		// The shop or story object receives the same result code that GetNextHorse returned.
		go_shopOrStory.SendMessage("Refresh", i_gotoIdx);
		
		b_showHorseInfo = false;
		mouseCursor.SetCursor("DefaultCursor_icon");
		properties.o_currentItem.Clear();
		if (properties.go_item != null)
			properties.go_item.SendMessage("PutDownItem", SendMessageOptions.DontRequireReceiver);
		
		return i_gotoIdx;
	}

	/// <summary>
	/// Searches slots from one step past ai_fromIdx, sets boxIdx and the model, and returns a code.
	/// Code 0 means an empty stable box, 1 means a horse was spawned (outside the stable, HorseIn
	/// has already been started), 2 means the horse is away or no match turned up within 13 tries,
	/// and 3 means a colt in the stable.
	/// </summary>
	public int GetNextHorse (int ai_fromIdx, int ai_direction) {
		bool b_getIdx = true;
		int returnValue= 0;
		int i_while;
		int i_loopOut = 0;
		string[] s_horse = null;
		
		b_description = true;
		
		b_showHorseInfo = false;
		
		if (go_coltStone != null)
			go_coltStone.SetActiveRecursively(false);
		
		// set all shop icons active when we go by a horse in the gate
		if (go_shopOrStory)
			go_shopOrStory.SendMessage("SetShopIcon",true, SendMessageOptions.DontRequireReceiver);
		
		i_while = ai_fromIdx + ai_direction;
		
		while (b_getIdx) {
			// Indices wrap within 1 to 12: stepping forward from 12 gives 13 and then 1, and
			// stepping back from 1 gives 0 and then 12.
			if (i_while == 13)
				i_while = 1;
			
			if (i_while == 0)
				i_while = 12;
			
			// Empty strings are skipped. Field 4 equal to "Stable" means the horse is present in
			// the stable and gets a model.
			if (profile.horsesProperties[i_while].Length > 0) {
				s_horse = profile.horsesProperties[i_while].Split(","[0]);
				b_ill = s_horse[8] != string.Empty;
			
				// In the stable, any Horse, Colt or Empty record ends the search; any other type
				// keeps the loop going.
				if (profile.currentBuilding == "Stable") {
					if (s_horse[4] == "Stable") {
						switch (s_horse[0]) {
							case "Horse":
								properties.boxIdx = i_while;
								properties.g_horse = ShowHorse(properties.boxIdx);
								ShowHorseItems();
								returnValue = 1;
								b_getIdx = false;
								go_shopOrStory.SendMessage("SetShop", false);
								break;
							case "Colt":
								properties.boxIdx = i_while;
								properties.g_horse = ShowHorse(properties.boxIdx);
								ShowHorseItems();
								if (go_coltStone != null)
									go_coltStone.SetActiveRecursively(true);
								returnValue = 3;
								b_getIdx = false;
								// Field 6 is the countdown shown on the clock for the colt.
								StartCoroutine(ShowCounter2(int.Parse(s_horse[6])));
								go_shopOrStory.SendMessage("SetShopIcon", false, SendMessageOptions.DontRequireReceiver);
								break;
							case "Empty":
								properties.boxIdx = i_while;
								Destroy(properties.g_horse);
								properties.g_horse = null;
								returnValue = 0;
								b_getIdx = false;
								go_shopOrStory.SendMessage("SetShop", false);
								break;
							default:
								break;
						}
					}
					else {
						// A horse that is away from the stable gets no model, only its items from
						// field 7 and its countdown from field 6.
						properties.boxIdx = i_while;
						StartCoroutine(ShowCounter2(int.Parse(s_horse[6])));
						Destroy(properties.g_horse);
						properties.g_horse = null;
						ShowItems(s_horse[7]);
						returnValue = 2;
						b_getIdx = false;
					}
				}
				else {
					// Outside the stable, colts are passed over and the search continues.
					if (s_horse[0] != "Colt") {
						if (s_horse[4] == "Stable") {
							properties.boxIdx = i_while;
							properties.g_horse = ShowHorse(properties.boxIdx);
							StartCoroutine(HorseIn());
							ShowHorseItems();
							returnValue = 1;
							b_getIdx = false;
						}
						else {
							properties.boxIdx = i_while;
							StartCoroutine(ShowCounter2(int.Parse(s_horse[6])));
							Destroy(properties.g_horse);
							properties.g_horse = null;
							returnValue = 2;
							b_getIdx = false;
						}
					}
				}
				
			}
					
			// The table is refreshed on every iteration, including the ones that do not match.
			if (go_table != null)
				go_table.SendMessage("Refresh", properties.boxIdx);
			
			// next name idx
			i_while += ai_direction;
					
			i_loopOut += 1;
			// After 13 iterations every slot has been tried, so the search stops with code 2.
			if (i_loopOut == 13) {
				b_getIdx = false;
				returnValue = 2;
			}
		}
		
		return returnValue;
	}
	
	/// <summary>
	/// Builds the hover-window text from a split horse record, which must be passed as a string[].
	/// Level comes from field 11 and the name from a dictionary lookup of field 1. The stat lines
	/// show values from properties.GetHorsePropertiesWithItems over a cap of level × 100 (level 3
	/// gives "/300"), except intelligence, which is over 100. It returns eleven strings: level,
	/// name, the two stat blocks, the level value, then the raw record values of the six stats.
	/// </summary>
	public string[] GetHorseDescription (object as_horse_var) {
		string s_name = null;
		string s_level = null;
		string s_horseInfo = string.Empty;
		string s_gymnasiumInfo = string.Empty;
		string s_levelValue = null;
		string[] properties_;
		string s_strength = "0";
		string s_speed = "0";
		string s_stamina = "0";
		string s_reflex = "0";
		string s_intelligence = "0";
		string s_dexterity = "0";
		
		s_horseInfo = string.Empty;
		s_gymnasiumInfo = string.Empty;
		
		s_levelValue = ((string[])as_horse_var)[11];
		s_level = dictionary.GetWord("M_Level", profile.language, 2) + ": " + s_levelValue;
		s_name = dictionary.GetWord(((string[])as_horse_var)[1], profile.language, 2);
		properties_ = properties.GetHorsePropertiesWithItems((string[])as_horse_var);
		
		s_strength = ((string[])as_horse_var)[15];
			
		s_horseInfo = s_horseInfo + dictionary.GetWord("M_Strength", profile.language, 2) + ": " + properties_[15] + "/" + ((int.Parse(s_levelValue) * 100)) + "\n";
		s_speed = ((string[])as_horse_var)[16];
		s_horseInfo = s_horseInfo + dictionary.GetWord("M_Speed", profile.language, 2) + ": " + properties_[16] + "/" + ((int.Parse(s_levelValue) * 100)) + "\n";
		s_stamina = ((string[])as_horse_var)[17];
		s_horseInfo = s_horseInfo + dictionary.GetWord("M_Stamina", profile.language, 2) + ": " + properties_[17] + "/" + ((int.Parse(s_levelValue) * 100)) + "\n";
		s_dexterity = ((string[])as_horse_var)[18];
		
		s_gymnasiumInfo = s_gymnasiumInfo + dictionary.GetWord("M_Dexterity", profile.language, 2) + ": " + properties_[18] + "/" + ((int.Parse(s_levelValue) * 100)) + "\n";
		s_reflex = ((string[])as_horse_var)[19];
		s_gymnasiumInfo = s_gymnasiumInfo + dictionary.GetWord("M_Reflex", profile.language, 2) + ": " + properties_[19] + "/" + ((int.Parse(s_levelValue) * 100)) + "\n";
		s_intelligence = ((string[])as_horse_var)[22];
		s_gymnasiumInfo = s_gymnasiumInfo + dictionary.GetWord("M_Intelligence", profile.language, 2) + ": " + properties_[22] + "/100\n";
		
		return new string[] {s_level, s_name, s_horseInfo, s_gymnasiumInfo, s_levelValue, s_strength, s_speed, s_stamina, s_dexterity, s_reflex, s_intelligence};
	}
	
	/// <summary>
	/// Spawns the model for slot ai_horseIdx at the start marker. Colts load the prefab named by
	/// field 3 and every other type loads Superhorse. The type and the first ';' entry of field 7
	/// go to SetHorseMaterial. Resetting f_inLerp to 1 makes Update walk the new model in, outside
	/// the stable.
	/// </summary>
	public GameObject ShowHorse (int ai_horseIdx) {
		GameObject horse = null;
		string[] horseItems;
		string[] genes = null;
		string mesh;
		
		horseItems = profile.horsesProperties[ai_horseIdx].Split(","[0]);
		if (horseItems[0] == "Colt")
			horse = Instantiate(Resources.Load("Horses/" + horseItems[3]), go_horseRootStart.transform.position, go_horseRootStart.transform.rotation) as GameObject;
		else
			horse = Instantiate(Resources.Load("Horses/" + "Superhorse"), go_horseRootStart.transform.position, go_horseRootStart.transform.rotation) as GameObject;
		
		genes = horseItems[7].Split(";"[0]);
		mesh = genes[0];

		// calls the set material of the new child
		horse.SendMessage("SetHorseMaterial", horseItems[0]+","+mesh);
		f_inLerp = 1;
		
		return horse;
	}

	/// <summary>
	/// Shows the items from field 7 of the current record, unless the slot is empty or marked
	/// Empty.
	/// </summary>
	public void ShowHorseItems () {
		string[] s_horse = null;
		if (profile.horsesProperties[properties.boxIdx] != string.Empty) {
			s_horse = profile.horsesProperties[properties.boxIdx].Split(","[0]);
			if (s_horse[0] != "Empty")
				ShowItems(s_horse[7]);
		}
	}

	/// <summary>
	/// Destroys the previous items and then handles each ';'-separated entry. An entry finds its
	/// scene object under /Inside/InsideBuilding after dropping its last two characters, so
	/// "Blotter00" finds "Blotter". A "Name" entry loads the Henna icon numbered by the two
	/// characters after "Name" onto that object and pushes item-adjusted properties into its
	/// charSheet. Any other entry instantiates its prefab as a child at the local origin, named
	/// after the entry. Entries whose object is missing are skipped but still use up an index in
	/// go_items.
	/// </summary>
	public void ShowItems (string as_items) {
		string[] ts_items = null;
		var i_idx = 0;
		Texture t;
		string[] da_horse;
		GameObject saddle = null;
		GameObject instObj = null;
		
		string item = "";
		string id = "";
		object o_prefab;
		
		// destroy all items in horse
		foreach (object o_item in go_items) {
			if (o_item != null)
				Object.Destroy((Object)o_item);
		}
		go_items.Clear();
		
		ts_items = as_items.Split(";"[0]);
		// for each item in horse parse the name to give texture to the saddlecloth
		// and instanciate the item name with the same name as the parent
		foreach (string ts_mesh in ts_items) {
			saddle = GameObject.Find("/Inside/InsideBuilding/"+ts_mesh.Substring(0, ts_mesh.Length-2));
			if (saddle != null) {
				if (ts_mesh.StartsWith("Name")) {
					id = ts_mesh.Substring(4,2);
					t = (Texture)Resources.Load("Icons/Henna" + id + "_icon");
					saddle.renderer.material.SetTexture("_MainTex", t);
					da_horse = profile.horsesProperties[properties.boxIdx].Split(","[0]);
					((charSheet)saddle.GetComponent(typeof(charSheet))).SetProperties(properties.GetHorsePropertiesWithItems(da_horse));
				}
				else {
					item = properties.GetItemProperty(ts_mesh, "prefab");
	
					o_prefab = Resources.Load("Items/" + item);
	
					if (o_prefab != null) {
						instObj = (GameObject)Instantiate((Object)o_prefab);
						instObj.name = ts_mesh;
						
						// set the instantiated gameobject as saddle child
						instObj.transform.parent = saddle.transform;
						instObj.transform.localPosition = new Vector3(0,0,0);
						instObj.transform.localRotation = Quaternion.identity;
						this.go_items[i_idx] = instObj;
					}
				}
			}
			
			i_idx += 1;
		}
		
	}

	/// <summary>
	/// Code 0 (an empty box) loads placeholder items, deactivates every ItemSelect object, and
	/// shows the box collider; any other code hides the collider. The loop relies on
	/// GameObject.Find returning only active objects, so each deactivation exposes the next one
	/// until none are left.
	/// </summary>
	public void ShowEmptyBoxCollider (int ai_collider) {
		GameObject go_itemSelect;
		if (ai_collider == 0) {
			ShowItems("Blotter00;Feeder00;Lamp00");
			go_itemSelect = GameObject.Find("ItemSelect");
			while (go_itemSelect != null) {
				go_itemSelect.SetActiveRecursively(false);
				go_itemSelect = GameObject.Find("ItemSelect");
			}
			go_boxCollider.SetActiveRecursively(true);
		}
		else {
			go_boxCollider.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Outside the stable, drops any held item, hides the clock and hands off to HorseOut. In the
	/// stable, it fades in and waits 1 s under cover, then clears the cursor state, replaces the
	/// model, and passes the result code to the collider and the shop. After 0.1 s it starts the
	/// idles and fades out, and after 1 s more it unlocks the menu.
	/// </summary>
	public IEnumerator ChangeHorse (int ai_direction) {
		if (profile.currentBuilding != "Stable")
		{
			if (properties.go_item != null)
				properties.go_item.SendMessage("PutDownItem", SendMessageOptions.DontRequireReceiver);
			
			if (go_clock != null)
				go_clock.SendMessage("Hide", false);
			
			StartCoroutine(HorseOut(ai_direction));
		}
		
		if (profile.currentBuilding == "Stable")
		{
			if (go_clock != null)
				go_clock.SendMessage("Hide", false);
			
			go_horseFade.SendMessage("FadeIn");
			
			var i_boxIdx = 0;
			
			yield return new WaitForSeconds(1);
			
			mouseCursor.SetCursor("DefaultCursor_icon");
			properties.o_currentItem.Clear();
            properties.o_currentIcon.Clear();
			
			Destroy(properties.g_horse);
			i_boxIdx = GetNextHorse(properties.boxIdx, ai_direction);
			
			ShowEmptyBoxCollider(i_boxIdx);
			go_shopOrStory.SendMessage("Refresh", i_boxIdx);
			
			yield return new WaitForSeconds(0.1f);
			if (properties.g_horse != null)
				properties.g_horse.SendMessage("RunIdles", true);
			go_horseFade.SendMessage("FadeOut");
			yield return new WaitForSeconds(1);
			
			b_enableMenu = true;
			go_horseFade.SendMessage("FadeOver");
		}
	}
	
	/// <summary>
	/// Locks the menu and hides the gate objects. If a model is shown, it stops the idles and walks
	/// the model out by setting f_outLerp to 1 and waiting f_time, which is recomputed from the
	/// center-to-end distance. It then destroys the model. With a nonzero direction it selects the
	/// next horse and starts HorseIn unless GetNextHorse returned 1, which means it already did;
	/// with direction 0 it just unlocks the menu.
	/// </summary>
	public IEnumerator HorseOut(int ai_direction) {
		string[] ta_horse;
		float distance = 0;
		
		ta_horse = profile.horsesProperties[properties.boxIdx].Split(","[0]);
		
		b_enableMenu = false;
		
		if (profile.currentBuilding == "Gate") {
			go_derby.active = false;
			go_quest.active = false;
		}
			
		if (properties.g_horse != null) 
		{
			properties.g_horse.SendMessage("RunIdles", false);
			f_outLerp = 1;
			distance = Vector3.Distance(go_horseRootEnd.transform.position, go_horseRootCenter.transform.position);
				
			b_ill = ta_horse[8] != string.Empty;
			if (b_ill)
				f_time = distance / 1f;
			else
				f_time = distance / 1.6f;
			
			yield return new WaitForSeconds(f_time);
		}
		
		if (properties.g_horse != null)
			Object.Destroy(properties.g_horse);
		
		if (ai_direction != 0) {
			if (GetNextHorse(properties.boxIdx, ai_direction) != 1)	// 1: GetNextHorse has started HorseIn
				StartCoroutine(HorseIn());
		}
		else
			b_enableMenu = true;
		
	}

	/// <summary>
	/// Stops the idles and hides the clock, and starts a countdown when field 6 is not "0". It
	/// recomputes f_time from the start-to-center distance and marks the horse as new so Update
	/// handles its arrival. If a model exists, it unlocks the menu only after that walk time.
	/// </summary>
	public IEnumerator HorseIn() {
		int i_boxIdx = 0;
		float distance = 0;
		string[] s_horse = profile.horsesProperties[properties.boxIdx].Split(","[0]);
		
		if (properties.g_horse != null)
			properties.g_horse.SendMessage("RunIdles", false);
		if (go_clock != null)
			go_clock.SendMessage("Hide", false);
		
		if (s_horse[6] != "0")
			StartCoroutine(ShowCounter2(int.Parse(s_horse[6])));
		
		go_shopOrStory.SendMessage("Refresh", i_boxIdx);
		
		distance = Vector3.Distance(go_horseRootStart.transform.position, go_horseRootCenter.transform.position);
		
		if (b_ill)
			f_time = distance / 1f;
		else
			f_time = distance / 1.6f;
		
		b_newHorse = true;
		
		if (properties.g_horse != null)
		{
			yield return new WaitForSeconds(f_time);
		}
		
		b_enableMenu = true;
	}
	
	/// <summary>
	/// Does nothing in a new game. If a clock already exists it waits 2 s first, then creates a
	/// fresh clock with the counter and keeps it in go_clock so later calls can hide it.
	/// </summary>
	public IEnumerator ShowCounter2 (int ai_counter) {
    	if (!profile.b_newGame)
    	{
        	if (go_clock != null) {
            	yield return new WaitForSeconds(2);
        	}
        	
        	go_clock = (GameObject)Instantiate(Resources.Load("GUI/Clock"));
        	go_clock.SendMessage("SetCounter", ai_counter);
		}
	}

	/// <summary>
	/// Starts the countdown only when field 6 of the current record is positive. It expects the
	/// slot to hold a record that is non-empty and does not start with "Empty".
	/// </summary>
	public void ShowCounter () {
		var i_counter1 = 0;
		string[] as_horse_var = null;
		
		if (!profile.horsesProperties[properties.boxIdx].StartsWith("Empty"))
			if (profile.horsesProperties[properties.boxIdx] != string.Empty)
				as_horse_var = profile.horsesProperties[properties.boxIdx].Split(","[0]);
		
		i_counter1 = int.Parse(as_horse_var[6]);
		
		if (i_counter1 > 0)
			StartCoroutine(ShowCounter2(i_counter1));
	}
	
	/// <summary>
	/// Lets other objects lock or unlock the buttons. Update and the transition coroutines may
	/// later overwrite the value.
	/// </summary>
	public void SetEnableMenu (bool ab_value)
	{
		b_enableMenu = ab_value;
	}
}
