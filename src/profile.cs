/*
 * The game's memory, on GameObject "profile" (kept across level loads). The statics are the settings
 * and the farm's state that every script reads, with working values before the object is activated.
 * The rows of horsesProperties (box 1..12) and of itemProperties have the columns of
 * charSheet.SetProperties. While b_ready, Update ticks once a second of game time: play time, the
 * horses' counters (a colt grows up, a horse comes back from its derby or quest), healing, the
 * season (from the play time), the weather and the farm's bonuses. SaveGame/LoadGame keep it all in
 * PlayerPrefs under keys ending in the slot number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class profile : MonoBehaviour
{
	public static string		language				= "english";
	public static string		currentBuilding			= string.Empty;
	public static string		currentTraining			= string.Empty;
	public static string[]		horsesProperties		= EmptyBoxes();
	public static string[]		itemProperties			= new string[0];
	public static int			money					= 0;
	public static float			f_soundVolume			= 1;
	public static float			f_musicVolume			= 1;
	public static float			f_brightness			= 0.5f;
	public static bool			b_hiRes					= true;
	public static bool			b_demo					= false;
	public static bool			b_tutorial				= true;
	public static string		s_tutorialText			= string.Empty;
	public static bool			b_autoSave				= true;
	public static bool			b_facebookEnabled		= true;
	public static bool			b_ready					= false;
	public static bool			b_newGame				= false;
	public static bool			b_clover				= false;
	public static bool			b_horseAnimationsSetUp	= false;
	public static string		s_character				= "Girl";
	public static string		s_season				= "Spring";
	public static string		s_weather				= "Sunny";
	public static int			i_seconds				= 0;

	public int					boxIdx					= 1;
	public int					i_boxNumber				= 1;
	public int					horseNumber				= 0;
	public int					stableLevel				= 1;
	public int					gateLevel				= 1;
	public int					wellLevel				= 1;
	public int					blacksmithLevel			= 1;
	public int					corralLevel				= 1;
	public int					granaryLevel			= 1;
	public GameObject			g_horse;
	public GameObject			go_item;
	public Item					o_currentIcon			= new Item();
	public Item					o_currentItem			= new Item();
	public string				s_currentItemName		= string.Empty;
	public bool					b_cloverExist			= false;
	public int					i_currentSaveIdx		= 0;
	public string[]				s_itemInventory			= new string[0];
	public string[]				s_herbCombination		= new string[0];
	public UnityScript.Lang.Array s_goodMixtures		= new UnityScript.Lang.Array();

	const string				s_emptyBox				= "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,";
	const string				s_newHorseItems			= ";Blotter00;Feeder00;Bucket00;Lamp00;Sponge00;Groomer00;Heelbrush00;Manecomb00;Maneknife00;Henna00";
	const int					i_seasonTime			= 600;		// seconds of play a season lasts
	const int					i_weatherTime			= 120;		// seconds of a weather without a row's counter
	const int					i_bonusTime				= 60;		// seconds between the farm's bonus draws
	const int					i_breedingMood			= 9000000;
	static readonly string[]	s_columns				= {"type", "superHorseType", "typeName", "prefab", "place", "gold", "counter",
		"items", "illness", "illnessCounter", "illnessCounterModifier", "level", "relaxRegeneration", "relax", "mood", "strength",
		"speed", "stamina", "dexterity", "reflex", "constitution", "temperamentum", "intelligence", "moodRegeneration", "tempData",
		"icon", "material"};
	static readonly string[]	s_seasons				= {"Spring", "Summer", "Fall", "Winter"};
	static readonly string[]	s_buildings				= {"Stable", "Gate", "Well", "Blacksmith", "Corral", "Granary"};

	private List<string>		s_completedQuests		= new List<string>();
	private float				f_tick					= 0;
	private int					i_nextWeather			= i_weatherTime;

	public void Awake()
	{
		DontDestroyOnLoad(gameObject);
		itemProperties		= ReadRows("Data/itemProperties", 27);
		s_herbCombination	= ReadRows("Data/herbCombination", 4);
	}

	static string[] EmptyBoxes()
	{
		string[] s_boxes = new string[13];
		for (int i = 0; i < 13; i++) s_boxes[i] = string.Empty;
		return s_boxes;
	}

	// The text asset's lines of at least ai_columns comma columns.
	static string[] ReadRows(string as_path, int ai_columns)
	{
		TextAsset ta_rows = Resources.Load(as_path, typeof(TextAsset)) as TextAsset;
		return Array.FindAll(Rows(ta_rows == null ? null : ta_rows.text, '\n'), s => s.Split(',').Length >= ai_columns);
	}

	static string[] Rows(string as_text, char ac_separator)
	{
		List<string> s_rows = new List<string>();
		foreach (string s_row in (as_text ?? string.Empty).Split(ac_separator))
			if (s_row.Trim() != string.Empty) s_rows.Add(s_row.Trim());
		return s_rows.ToArray();
	}

	static int Int(string as_value) { return UnityScript.Lang.UnityBuiltins.parseInt(as_value); }

	static string Clamp(int ai_value) { return string.Empty + Mathf.Clamp(ai_value, 0, 10000000); }

	static bool IsHorse(string[] as_row) { return as_row.Length >= 27 && (as_row[0] == "Horse" || as_row[0] == "Colt"); }

	static void AddInfo(string as_info)
	{
		GameObject go_showInfo = GameObject.Find("ShowInfo");
		if (go_showInfo != null) go_showInfo.SendMessage("AddInfo", as_info);
	}

	static void LoadLevel(string as_level)
	{
		GameObject go_levelLoader = GameObject.Find("LevelLoader");
		if (go_levelLoader != null) go_levelLoader.SendMessage("LoadLevelName", as_level);
	}

	//--- sound and money

	public static float PlayAudioClip(string as_clip, Vector3 av_position, float af_volume)
	{
		AudioClip ac_clip = Resources.Load("Sound/" + as_clip, typeof(AudioClip)) as AudioClip;
		if (ac_clip == null) return 0;
		AudioSource.PlayClipAtPoint(ac_clip, av_position, af_volume);
		return ac_clip.length;
	}

	public static void ModifyMoney(int ai_value)
	{
		money += ai_value;
	}

	//--- new game, save and load

	public void NewGame()
	{
		money = 1000;
		i_seconds = 0;
		s_season = s_seasons[0];
		s_weather = "Sunny";
		i_nextWeather = i_weatherTime;
		b_clover = false;
		currentTraining = string.Empty;
		stableLevel = gateLevel = wellLevel = blacksmithLevel = corralLevel = granaryLevel = 1;
		i_boxNumber = 1;
		horseNumber = 0;
		boxIdx = 1;
		horsesProperties = EmptyBoxes();
		string[] s_colt = ColtRow(null);
		if (s_colt != null)
		{
			horsesProperties[1] = NewColt(s_colt, s_colt[24]);
			horseNumber = 1;
		}
		s_itemInventory = new string[0];
		FillInventory("Stable");
		FillInventory("Granary");
		FillInventory("Blacksmith");
		s_goodMixtures = new UnityScript.Lang.Array();
		s_completedQuests.Clear();
		o_currentIcon.Clear();
		o_currentItem.Clear();
		s_currentItemName = string.Empty;
		g_horse = null;
		b_newGame = true;
		SaveGame(i_currentSaveIdx);
		LoadLevel("Farm");
	}

	public void SaveGame(int ai_slot)
	{
		string n = string.Empty + ai_slot;
		i_currentSaveIdx = ai_slot;
		PlayerPrefs.SetString("date" + n, DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
		PlayerPrefs.SetInt("i_seconds" + n, i_seconds);
		PlayerPrefs.SetString("s_character" + n, s_character);
		PlayerPrefs.SetInt("money" + n, money);
		PlayerPrefs.SetString("levels" + n, string.Join(",", new int[] {stableLevel, gateLevel, wellLevel, blacksmithLevel,
			corralLevel, granaryLevel, i_boxNumber, horseNumber, boxIdx}));
		PlayerPrefs.SetString("state" + n, s_weather + ";" + b_clover);
		PlayerPrefs.SetString("horsesProperties" + n, string.Join("|", horsesProperties).Replace(s_emptyBox, string.Empty));
		PlayerPrefs.SetString("s_itemInventory" + n, string.Join("|", s_itemInventory));
		PlayerPrefs.SetString("s_goodMixtures" + n, s_goodMixtures.join("|"));
		PlayerPrefs.SetString("s_completedQuests" + n, string.Join("|", s_completedQuests));
		PlayerPrefs.SetInt("i_currentSaveIdx", ai_slot);
		PlayerPrefs.Save();
	}

	public void LoadGame(int ai_slot)
	{
		string n = string.Empty + ai_slot;
		if (PlayerPrefs.GetString("date" + n) == string.Empty) return;
		i_currentSaveIdx = ai_slot;
		PlayerPrefs.SetInt("i_currentSaveIdx", ai_slot);
		PlayerPrefs.Save();
		i_seconds = PlayerPrefs.GetInt("i_seconds" + n);
		s_season = s_seasons[(i_seconds / i_seasonTime) % 4];
		s_character = PlayerPrefs.GetString("s_character" + n);
		money = PlayerPrefs.GetInt("money" + n);
		string[] s_levels = (PlayerPrefs.GetString("levels" + n) + ",,,,,,,,").Split(',');
		stableLevel = Int(s_levels[0]); gateLevel = Int(s_levels[1]); wellLevel = Int(s_levels[2]);
		blacksmithLevel = Int(s_levels[3]); corralLevel = Int(s_levels[4]); granaryLevel = Int(s_levels[5]);
		i_boxNumber = Int(s_levels[6]); horseNumber = Int(s_levels[7]); boxIdx = Mathf.Max(1, Int(s_levels[8]));
		string[] s_state = (PlayerPrefs.GetString("state" + n) + ";").Split(';');
		s_weather = s_state[0] == string.Empty ? "Sunny" : s_state[0];
		b_clover = s_state[1] == "True";
		i_nextWeather = i_weatherTime;
		horsesProperties = PlayerPrefs.GetString("horsesProperties" + n).Split('|');
		if (horsesProperties.Length != 13) horsesProperties = EmptyBoxes();
		s_itemInventory = Rows(PlayerPrefs.GetString("s_itemInventory" + n), '|');
		s_goodMixtures = Rows(PlayerPrefs.GetString("s_goodMixtures" + n), '|');
		s_completedQuests = new List<string>(Rows(PlayerPrefs.GetString("s_completedQuests" + n), '|'));
		o_currentIcon.Clear();
		o_currentItem.Clear();
		s_currentItemName = string.Empty;
		g_horse = null;
		b_newGame = false;
		LoadLevel("Farm");
	}

	// The Farm's scene holds each building at level 1: put it at the profile's level, as building.Upgrade does.
	public void OnLevelWasLoaded(int ai_level)
	{
		if (ai_level != 1) return;
		int[] i_levels = {stableLevel, gateLevel, wellLevel, blacksmithLevel, corralLevel, granaryLevel};
		for (int i = 0; i < 6; i++)
		{
			GameObject go_holder = GameObject.Find(s_buildings[i].ToLower());
			Transform t_old = go_holder == null ? null : go_holder.transform.Find(s_buildings[i] + "1");
			if (t_old == null || i_levels[i] < 2) continue;
			Destroy(t_old.gameObject);
			GameObject go_new = (GameObject)Instantiate(Resources.Load("Buildings/" + s_buildings[i] + i_levels[i]));
			go_new.name = s_buildings[i] + i_levels[i];
			go_new.transform.parent = go_holder.transform;
			go_new.transform.localPosition = new Vector3(0, 0, 0);
			go_new.transform.localRotation = Quaternion.identity;
		}
	}

	//--- time

	public void Update()
	{
		if (!b_ready || currentBuilding == string.Empty) return;
		f_tick += Time.deltaTime;
		if (f_tick < 1) return;
		f_tick -= 1;
		i_seconds++;
		for (int i = 1; i <= 12; i++) TickHorse(i);
		string s_newSeason = s_seasons[(i_seconds / i_seasonTime) % 4];
		if (s_newSeason != s_season)
		{
			s_season = s_newSeason;
			i_nextWeather = 0;
		}
		if (--i_nextWeather <= 0) ChangeWeather();
		if (currentBuilding == "Farm" && i_seconds % i_bonusTime == 0) FarmBonus();
	}

	void TickHorse(int ai_box)
	{
		string[] h = horsesProperties[ai_box].Split(',');
		if (!IsHorse(h)) return;
		bool b_grownUp = false, b_back = false, b_gone = false;
		int i_counter = Int(h[6]);
		if (i_counter <= 0 && (h[8] == string.Empty || Int(h[9]) <= 0)) return;
		if (i_counter > 0)
		{
			h[6] = string.Empty + --i_counter;
			if (i_counter == 0)
			{
				b_grownUp = h[0] == "Colt";
				b_back = !b_grownUp && h[4] != "Stable";
				b_gone = CounterEnd(h);
			}
		}
		int i_healing = Int(h[9]);
		if (h[8] != string.Empty && i_healing > 0)
		{
			h[9] = string.Empty + --i_healing;
			if (i_healing == 0)
			{
				h[8] = string.Empty;
				AddInfo("Recovery_icon,0," + h[2]);
			}
		}
		horsesProperties[ai_box] = b_gone ? string.Empty : string.Join(",", h);
		if (b_gone) horseNumber--;
		GameObject go_horseSelect = GameObject.Find("HorseSelect");
		if (b_grownUp && go_horseSelect != null && currentBuilding == "Stable" && boxIdx == ai_box)
			go_horseSelect.SendMessage("HorseGrownUp", SendMessageOptions.DontRequireReceiver);
		else if (b_back && go_horseSelect != null && boxIdx == ai_box)
			go_horseSelect.SendMessage("GetActualHorse");
	}

	// A counter ran out: the colt is grown up, or the horse is back from the derby or quest named by its place.
	// Returns true when the horse left the farm for good (a quest marked HorseDelete).
	bool CounterEnd(string[] h)
	{
		if (h[0] == "Colt")
		{
			h[0] = "Horse";
			AddInfo("Grown-up_icon,0," + h[2]);
			return false;
		}
		if (h[4] == "Stable") return false;
		string[] s_story = GetItemProperties(h[4]);
		h[4] = "Stable";
		string s_result = h[24];
		h[24] = string.Empty;
		if (s_story == null) return false;
		h[13] = Clamp(Int(h[13]) + Int(s_story[13]));
		h[14] = Clamp(Int(h[14]) + Int(s_story[14]));
		if (s_story[0] == "Derby")
		{
			// tempData: place, then name;Tet|Hely;amount for each won bet (story.SendQuestDerby)
			string[] s_bets = s_result.Split(';');
			int i_place = Int(s_bets[0]);
			if (i_place < 1) return false;
			AddInfo("Derby" + i_place + "_icon,0," + h[2] + " - " + dictionary.GetWord("M_Place" + i_place, language, 2));
			if (i_place <= 3 && Int(h[5]) > 0) AddInfo("GoldMenu_icon,-1," + Int(h[5]));
			if (i_place <= 3) h[5] = "0";
			for (int i = 3; i < s_bets.Length; i += 3) AddInfo("GoldMenu_icon,-1," + Int(s_bets[i]));
			return false;
		}
		AddInfo("Quest_icon,0," + h[2]);
		if (Int(s_story[5]) > 0) AddInfo("GoldMenu_icon,-1," + Int(s_story[5]));
		if (!GetCompletedQuest(s_story[2]))
		{
			string[] s_gifts = Rows(s_story[7], ';');
			foreach (string s_gift in s_gifts)
			{
				if (s_gift.StartsWith("Herb") || s_gift.StartsWith("Metal")) AddInventoryHerb(s_gift);
				else h[7] = PutOn(h[7], s_gift);
			}
			if (s_gifts.Length > 0) AddInfo("ShowCompletedQuestGift,0," + string.Join(",", s_gifts));
			s_completedQuests.Add(s_story[2]);
		}
		// A quest may bring back an illness (the row's, or one of its level by chance) unless Drug00 made the horse immune.
		string s_illness = s_story[8];
		List<string[]> s_illnesses = TypeRows("Illness", Int(s_story[11]));
		if (s_illness == string.Empty && s_illnesses.Count > 0 && UnityEngine.Random.value < 0.3f)
			s_illness = s_illnesses[UnityEngine.Random.Range(0, s_illnesses.Count)][2];
		if (s_illness != string.Empty && h[8] == string.Empty)
		{
			if (s_result == "Immune") AddInfo("Immune_icon,0," + h[2]);
			else
			{
				h[8] = s_illness;
				h[9] = "-1";
				AddInfo("Illness_icon,0," + h[2] + " - " + dictionary.GetWord("M_Ill", language, 2));
			}
		}
		return s_story[24] == "HorseDelete";
	}

	// A weather row of the season (its items column lists the seasons) for its counter's seconds; a rainbow
	// on the farm is drawn there and pays its gold.
	void ChangeWeather()
	{
		List<string[]> s_choice = TypeRows("Weather", 99);
		s_choice.RemoveAll(s_row => Array.IndexOf(s_row[7].Split(';'), s_season) < 0);
		i_nextWeather = i_weatherTime;
		if (s_choice.Count == 0) return;
		string s_old = s_weather;
		string[] s_row = s_choice[UnityEngine.Random.Range(0, s_choice.Count)];
		s_weather = s_row[2];
		i_nextWeather = Mathf.Max(1, Int(s_row[6]));
		GameObject go_farm = GameObject.Find("Farm");
		if (s_weather == "Rainbow" && s_old != "Rainbow" && currentBuilding == "Farm" && go_farm != null)
		{
			go_farm.SendMessage("DrawBonus", "Rainbow");
			if (Int(s_row[5]) > 0) AddInfo("Rainbow_icon,-1," + Int(s_row[5]));
		}
	}

	// The item rows of a type up to a level.
	static List<string[]> TypeRows(string as_type, int ai_level)
	{
		List<string[]> s_rows = new List<string[]>();
		foreach (string s_row in itemProperties)
		{
			string[] s_values = s_row.Split(',');
			if (s_values[0] == as_type && Int(s_values[11]) <= ai_level) s_rows.Add(s_values);
		}
		return s_rows;
	}

	void FarmBonus()
	{
		GameObject go_farm = GameObject.Find("Farm");
		if (go_farm == null) return;
		int i_draw = UnityEngine.Random.Range(0, 6);
		if (i_draw == 0 && !b_clover && (!b_cloverExist || GameObject.Find("Clover") == null))
		{
			b_cloverExist = true;
			go_farm.SendMessage("DrawBonus", "Clover");
		}
		if (i_draw == 1)
		{
			go_farm.SendMessage("ShowStone", UnityEngine.Random.Range(0, 5));
			AddInfo("Foundstone,-1,50");
		}
	}

	public void ShowCompletedQuestGift(string as_gifts)
	{
		string s_text = string.Empty;
		foreach (string s_gift in as_gifts.Split(new string[] {", "}, StringSplitOptions.RemoveEmptyEntries))
			s_text += dictionary.GetWord(s_gift, language, 2) + "\n";
		GameObject go_tutorial = GameObject.Find("Tutorial");
		if (go_tutorial == null) return;
		go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Quest", language, 2) + ";" + s_text);
		go_tutorial.SendMessage("ResetCaller");
	}

	//--- item rows

	public string[] GetItemProperties(string as_name)
	{
		if (string.IsNullOrEmpty(as_name)) return null;
		foreach (string s_row in itemProperties)
		{
			string[] s_values = s_row.Split(',');
			if (s_values.Length > 2 && s_values[2] == as_name) return s_values;
		}
		return null;
	}

	public string GetItemProperty(string as_name, string as_column)
	{
		string[] s_values = GetItemProperties(as_name);
		int i = Array.IndexOf(s_columns, as_column);
		return (s_values == null || i < 0 || i >= s_values.Length) ? string.Empty : s_values[i];
	}

	public string GetHorseItemName(string as_items, string as_kind)
	{
		foreach (string s_item in as_items.Split(';'))
			if (s_item.StartsWith(as_kind)) return s_item;
		return string.Empty;
	}

	public string RemoveTempItems(string as_items, string as_mark)
	{
		List<string> s_kept = new List<string>();
		foreach (string s_item in as_items.Split(';'))
		{
			string[] s_values = GetItemProperties(s_item);
			if (s_values == null || (s_values[0] != as_mark && s_values[24] != as_mark)) s_kept.Add(s_item);
		}
		return string.Join(";", s_kept);
	}

	// The horse's row with its items' bonuses added (regenerations and stats).
	public string[] GetHorsePropertiesWithItems(string[] as_horse)
	{
		string[] s_result = (string[])as_horse.Clone();
		foreach (string s_item in as_horse[7].Split(';'))
		{
			string[] s_bonus = GetItemProperties(s_item);
			if (s_bonus == null) continue;
			for (int i = 12; i <= 23; i++)
				if (i == 12 || i >= 15) s_result[i] = string.Empty + (Int(s_result[i]) + Int(s_bonus[i]));
		}
		return s_result;
	}

	// Puts the item on the current horse: a medicine (its illness column names what it heals) starts the
	// healing for its illnessCounter seconds; anything else goes into the items column in place of the same
	// kind, except Mood items and Drug01, which the shop keeps selling; relax and mood get the item's values.
	public bool AddItem(Item ao_item)
	{
		string[] h = horsesProperties[boxIdx].Split(',');
		if (!IsHorse(h)) return false;
		if (ao_item.illness != string.Empty)
		{
			if (h[8] != ao_item.illness || Int(h[9]) > 0) return false;
			h[9] = string.Empty + Mathf.Max(1, ao_item.illnessCounter);
		}
		else
		{
			if (Array.IndexOf(h[7].Split(';'), ao_item.typeName) >= 0) return false;
			if (!ao_item.typeName.StartsWith("Mood") && ao_item.typeName != "Drug01") h[7] = PutOn(h[7], ao_item.typeName);
			h[13] = Clamp(Int(h[13]) + ao_item.relax);
			h[14] = Clamp(Int(h[14]) + ao_item.mood);
		}
		horsesProperties[boxIdx] = string.Join(",", h);
		return true;
	}

	// The items list with the item in place of one of its kind (Sponge00 -> Sponge01).
	static string PutOn(string as_items, string as_item)
	{
		List<string> s_items = new List<string>(as_items.Split(';'));
		s_items.RemoveAll(s => Kind(s) == Kind(as_item));
		s_items.Add(as_item);
		return string.Join(";", s_items);
	}

	static string Kind(string as_item) { return as_item.Length > 2 ? as_item.Substring(0, as_item.Length - 2) : as_item; }

	// The horse's row after a training: its gains (already graded by training.cs) up to the level's
	// maximum, the training's relax and mood; a horse trained to 100% reaches the next level.
	public UnityScript.Lang.Array ApplyHorseProperties(int ai_box, string[] as_training)
	{
		string[] h = horsesProperties[ai_box].Split(',');
		int i_level = Mathf.Max(1, Int(h[11]));
		for (int i = 15; i <= 19; i++) h[i] = string.Empty + Mathf.Min(i_level * 100, Int(h[i]) + Int(as_training[i]));
		h[22] = string.Empty + Mathf.Min(100, Int(h[22]) + Int(as_training[22]));
		h[13] = Clamp(Int(h[13]) + Int(as_training[13]));
		h[14] = Clamp(Int(h[14]) + Int(as_training[14]));
		if (i_level < 5 && TrainedPercent(h) >= 100) h[11] = string.Empty + (i_level + 1);
		return h;
	}

	static int TrainedPercent(string[] h)
	{
		int i_level = Mathf.Max(1, Int(h[11])), i_sum = 0;
		for (int i = 15; i <= 19; i++) i_sum += Mathf.Clamp(Int(h[i]), 0, i_level * 100);
		return i_sum * 100 / (i_level * 500);
	}

	public int GetHorseTrainedPercent(int ai_box)
	{
		string[] h = horsesProperties[ai_box].Split(',');
		return IsHorse(h) ? TrainedPercent(h) : 0;
	}

	public bool GetBreedingMood(int ai_box)
	{
		string[] h = horsesProperties[ai_box].Split(',');
		return IsHorse(h) && h[0] == "Horse" && h[4] == "Stable" && h[8] == string.Empty && h[25] != "NoBreed"
			&& h[11] != "5" && Int(h[14]) >= i_breedingMood;
	}

	// A foal from the two horses' genes in the first free box; both parents are then done breeding.
	// breeding.cs counts the new horse itself.
	public void HorseBreeding(int ai_box1, int ai_box2)
	{
		int i_free = 1;
		while (i_free <= 12 && horsesProperties[i_free] != string.Empty && !horsesProperties[i_free].StartsWith("Empty")) i_free++;
		if (i_free > 12) return;
		string[] h1 = horsesProperties[ai_box1].Split(','), h2 = horsesProperties[ai_box2].Split(',');
		string s_gene = MixGenes(h1[7].Split(';')[0], h2[7].Split(';')[0]);
		string s_type = GetGeneData(s_gene, "Superhorse");
		string[] s_colt = ColtRow(s_type);
		if (s_colt == null) return;
		s_colt[1] = s_type;
		horsesProperties[i_free] = NewColt(s_colt, s_gene);
		h1[25] = h2[25] = "NoBreed";
		horsesProperties[ai_box1] = string.Join(",", h1);
		horsesProperties[ai_box2] = string.Join(",", h2);
	}

	// Genes are "GENE-AD-BC-...": a pair of letters a trait; the foal takes one letter of each pair from each parent.
	static string MixGenes(string as_gene1, string as_gene2)
	{
		string[] s_pairs1 = as_gene1.Split('-'), s_pairs2 = as_gene2.Split('-');
		if (!as_gene1.StartsWith("GENE-") || s_pairs1.Length != s_pairs2.Length)
			return UnityEngine.Random.value < 0.5f ? as_gene1 : as_gene2;
		for (int i = 1; i < s_pairs1.Length; i++)
			s_pairs1[i] = string.Empty + s_pairs1[i][UnityEngine.Random.Range(0, s_pairs1[i].Length)]
				+ s_pairs2[i][UnityEngine.Random.Range(0, s_pairs2[i].Length)];
		return string.Join("-", s_pairs1);
	}

	// The superhorse (as_type + "01".."05") a gene gives: its first pair's dominant (first in the
	// alphabet) letter, A for 01 .. E for 05, as the shop's colts have it (Colt01 GENE-AA-..).
	public string GetGeneData(string as_gene, string as_type)
	{
		string[] s_pairs = as_gene.Split('-');
		int i_type = 1;
		if (s_pairs.Length > 1 && s_pairs[1].Length > 0)
			i_type = Mathf.Clamp((s_pairs[1].Length > 1 && s_pairs[1][1] < s_pairs[1][0] ? s_pairs[1][1] : s_pairs[1][0]) - 'A' + 1, 1, 5);
		return as_type + "0" + i_type;
	}

	// A level-1 colt row of the shop's (of the asked superhorse when there is one).
	string[] ColtRow(string as_type)
	{
		List<string[]> s_colts = TypeRows("Colt", 1);
		foreach (string[] s_colt in s_colts)
			if (s_colt[1] == as_type) return s_colt;
		return s_colts.Count > 0 ? s_colts[0] : null;
	}

	// A colt row made a horse of the farm, as shop.BuyHorse does.
	string NewColt(string[] as_colt, string as_gene)
	{
		string s_name = string.Empty;
		for (int i = 0; i < 50 && (i == 0 || GetSameHorseName(s_name)); i++)
			s_name = dictionary.GetWord("HorseName" + UnityEngine.Random.Range(0, 30).ToString("00"), language, 2);
		as_colt[2] = s_name;
		as_colt[4] = "Stable";
		as_colt[7] = as_gene + s_newHorseItems;
		as_colt[14] = string.Empty + UnityEngine.Random.Range(70, 91) * 100000;
		as_colt[24] = as_colt[25] = string.Empty;
		as_colt[26] = "Superhorse00Diff0" + UnityEngine.Random.Range(1, 6);
		return string.Join(",", as_colt);
	}

	public bool GetSameHorseName(string as_name)
	{
		foreach (string s_row in horsesProperties)
		{
			string[] s_values = s_row.Split(',');
			if (s_values.Length > 2 && s_values[2] == as_name) return true;
		}
		return false;
	}

	public bool GetCompletedQuest(string as_quest)
	{
		return s_completedQuests.Contains(as_quest);
	}

	// A quest without a gift counts as never completed: the dialog doesn't mark it.
	public bool GetDefaultCompletedQuest(string as_quest)
	{
		return GetItemProperty(as_quest, "items") == string.Empty;
	}

	//--- what the shops sell

	// Adds the building's rows up to its level that the inventory doesn't hold.
	public void FillInventory(string as_building)
	{
		int i_level = as_building == "Stable" ? stableLevel : as_building == "Granary" ? granaryLevel
			: as_building == "Blacksmith" ? blacksmithLevel : 5;
		List<string> s_inventory = new List<string>(s_itemInventory);
		foreach (string s_row in itemProperties)
		{
			string[] s_values = s_row.Split(',');
			if (s_values[4] == as_building && Int(s_values[11]) <= i_level && InventoryIndex(s_values[2]) < 0) s_inventory.Add(s_row);
		}
		s_itemInventory = s_inventory.ToArray();
	}

	int InventoryIndex(string as_name)
	{
		for (int i = 0; i < s_itemInventory.Length; i++)
			if (s_itemInventory[i].Split(',')[2] == as_name) return i;
		return -1;
	}

	public void AddInventoryHerb(string as_name)
	{
		string[] s_values = GetItemProperties(as_name);
		if (s_values == null) return;
		List<string> s_inventory = new List<string>(s_itemInventory);
		s_inventory.Add(string.Join(",", s_values));
		s_itemInventory = s_inventory.ToArray();
	}

	public void RemoveInventoryItem(string as_name)
	{
		int i = InventoryIndex(as_name);
		if (i < 0) return;
		List<string> s_inventory = new List<string>(s_itemInventory);
		s_inventory.RemoveAt(i);
		s_itemInventory = s_inventory.ToArray();
	}

	public void AddMixtureNote(string as_recipe)
	{
		foreach (object o_recipe in s_goodMixtures)
			if ((string)o_recipe == as_recipe) return;
		s_goodMixtures.Add(as_recipe);
	}
}
