/*
 * The game's dialogs, on GameObject "Tutorial" (kept across level loads): tutorial pages, an attention
 * with OK, a yes/no question, a building's upgrade, and the quest, derby (with its bets) and training
 * selections. A caller sends Init<dialog>(text) and then RegisterCaller(gameObject) or ResetCaller; the
 * answer goes back to the registered caller: TutorialClose after the pages, AnswerOK after an attention,
 * SetAnswer(bool) after a question or a selection. A selection pages by sending Next/Prev to the caller,
 * which opens the dialog again with its next entry. profile.b_ready is false while a dialog is open.
 */
using System;
using UnityEngine;

[Serializable]
public class tutorial : MonoBehaviour
{
	public GUISkin skin;

	GameObject go_caller;
	/// <summary>Pages, Attention, YesNo, Upgrade, SelectQuest, SelectDerby, SelectTraining; empty while closed.</summary>
	string s_type = string.Empty;
	string s_title;
	/// <summary>The page texts, or the ';' fields of an upgrade or a selection.</summary>
	string[] s_pages;
	int i_page;
	bool b_readySave;
	int i_buttonY;

	competitorHorse[] a_competitors;
	int i_bet1;
	int i_bet1Place = 1;
	int i_bet2;
	const int i_betStep = 10;

	public void Start()
	{
		DontDestroyOnLoad(this);
	}

	// ---------------------------------------------------------------- messages

	public void InitTutorial(string as_text)
	{
		string[] s_fields = Fields(as_text, ';', 2);
		Open("Pages", s_fields[0], new string[] { s_fields[1] });
	}

	/// <summary>"title*text", each further '*' starting a new page of text under the same title.</summary>
	public void InitTutorialPages(string as_text)
	{
		string[] s_fields = Fields(as_text, '*', 2);
		Open("Pages", s_fields[0], s_fields[1].Split('*'));
	}

	public void InitAttention(string as_text)
	{
		string[] s_fields = Fields(as_text, ';', 2);
		Open("Attention", s_fields[0], new string[] { s_fields[1] });
	}

	public void InitYesNo(string as_text)
	{
		Open("YesNo", string.Empty, new string[] { as_text ?? string.Empty });
	}

	/// <summary>type;new level;building name;title;info;price;question;level word (building.cs).</summary>
	public void InitUpgrade(string as_text)
	{
		string[] s_fields = Fields(as_text, ';', 8);
		Open("Upgrade", s_fields[3], s_fields);
	}

	/// <summary>"title;quest name;description;True|False" (True: completed before).</summary>
	public void InitSelectQuest(string as_text)
	{
		string[] s_fields = Fields(as_text, ';', 4);
		Open("SelectQuest", s_fields[0], s_fields);
	}

	/// <summary>"title;derby name;description"; the runners come first with RegisterCompetitors.</summary>
	public void InitSelectDerby(string as_text)
	{
		// Paging between derbies keeps the bets; a new derby dialog starts without any.
		if (s_type != "SelectDerby")
		{
			i_bet1 = 0;
			i_bet1Place = 1;
			i_bet2 = 0;
		}
		string[] s_fields = Fields(as_text, ';', 3);
		Open("SelectDerby", s_fields[0], s_fields);
	}

	public void InitSelectTraining(string as_text)
	{
		string[] s_fields = Fields(as_text, ';', 3);
		Open("SelectTraining", s_fields[0], s_fields);
	}

	public void RegisterCompetitors(competitorHorse[] aa_competitors)
	{
		a_competitors = aa_competitors;
	}

	public void RegisterCaller(GameObject ago_caller)
	{
		go_caller = ago_caller;
	}

	public void ResetCaller()
	{
		go_caller = null;
	}

	// ---------------------------------------------------------------- open and close

	/// <summary>Shows a dialog in place of any open one. Callers register after Init, so the caller is cleared.</summary>
	void Open(string as_type, string as_title, string[] as_pages)
	{
		if (s_type == string.Empty)
		{
			b_readySave = profile.b_ready;
			profile.b_ready = false;
		}
		s_type = as_type;
		s_title = as_title;
		s_pages = as_pages;
		i_page = 0;
		go_caller = null;
	}

	/// <summary>Closes before the answer goes out, so the caller may open the next dialog from it.</summary>
	void Close(string as_message, object ao_value)
	{
		GameObject go_answer = go_caller;
		go_caller = null;
		s_type = string.Empty;
		profile.b_ready = b_readySave;
		if (go_answer == null)
			return;
		if (ao_value == null)
			go_answer.SendMessage(as_message, SendMessageOptions.DontRequireReceiver);
		else
			go_answer.SendMessage(as_message, ao_value, SendMessageOptions.DontRequireReceiver);
	}

	static string[] Fields(string as_text, char ac_separator, int ai_count)
	{
		string[] s_fields = (as_text ?? string.Empty).Split(new char[] { ac_separator }, ai_count);
		if (s_fields.Length < ai_count)
			System.Array.Resize(ref s_fields, ai_count);
		for (int i = 0; i < ai_count; i++)
			if (s_fields[i] == null) s_fields[i] = string.Empty;
		return s_fields;
	}

	static string Word(string as_label)
	{
		return dictionary.GetWord(as_label, profile.language, 2);
	}

	// ---------------------------------------------------------------- drawing

	public void OnGUI()
	{
		if (s_type == string.Empty)
			return;
		GUI.skin = skin;
		GUI.depth = -10;
		GUI2.Window(20, new Rect(0, 0, Screen.width, Screen.height), WindowFunction, string.Empty, "windowEmpty");
		GUI.BringWindowToFront(20);
	}

	bool Button(float af_x, string as_label)
	{
		return GUI.Button(new Rect(af_x, i_buttonY, 180, 70), Word(as_label), "buttonEmpty");
	}

	public void WindowFunction(int ai_windowID)
	{
		string s_answer = null;
		object o_value = null;
		int i_height = s_type == "SelectDerby" ? 860 : 600;
		i_buttonY = i_height - 100;

		GUI.BeginGroup(new Rect(Screen.width / 2 - 400, (Screen.height - i_height) / 2, 800, i_height));
		GUI.Box(new Rect(0, 0, 800, i_height), string.Empty, "boxGreen");
		if (s_title != string.Empty)
			GUI.Label(new Rect(0, 20, 800, 70), s_title, "labelUpgrade40YellowCenterFrame");

		switch (s_type)
		{
			case "Pages":
				GUI.Label(new Rect(50, 110, 700, 360), s_pages[i_page], "labelUpgrade30Yellow");
				if (s_pages.Length > 1)
				{
					GUI.Label(new Rect(0, i_buttonY - 50, 800, 40), (i_page + 1) + "/" + s_pages.Length, "label20YellowCenter");
					if (i_page > 0 && Button(20, "M_Prev"))
						i_page--;
				}
				if (i_page < s_pages.Length - 1)
				{
					if (Button(605, "M_Next"))
						i_page++;
				}
				else if (Button(s_pages.Length > 1 ? 605 : 310, "M_OK"))
					s_answer = "TutorialClose";
				break;
			case "Attention":
				GUI.Label(new Rect(50, 110, 700, 360), s_pages[0], "labelUpgrade30Yellow");
				if (Button(310, "M_OK"))
					s_answer = "AnswerOK";
				break;
			case "YesNo":
			case "Upgrade":
				if (s_type == "YesNo")
					GUI.Label(new Rect(50, 110, 700, 360), s_pages[0], "labelUpgrade30Yellow");
				else
				{
					GUI.Label(new Rect(0, 100, 800, 50), s_pages[2] + " - " + s_pages[7] + " " + s_pages[1], "label30YellowCenter");
					GUI.Label(new Rect(50, 160, 700, 200), s_pages[4], "labelUpgrade30Yellow");
					GUI.Label(new Rect(0, 370, 800, 50), s_pages[5], "label30YellowCenter");
					GUI.Label(new Rect(0, 430, 800, 50), s_pages[6], "label30YellowCenter");
				}
				if (Button(150, "M_Yes"))
				{
					s_answer = "SetAnswer";
					o_value = true;
				}
				if (Button(470, "M_No"))
				{
					s_answer = "SetAnswer";
					o_value = false;
				}
				break;
			default:
				GUI.Label(new Rect(0, 100, 800, 50), s_pages[1], "label30YellowCenter");
				GUI.Label(new Rect(50, 160, 700, s_type == "SelectDerby" ? 150 : 260), s_pages[2], "labelUpgrade30Yellow");
				if (s_type == "SelectQuest" && s_pages[3] == "True")
					GUI.Label(new Rect(0, 430, 800, 50), Word("M_QuestCompleted"), "label30YellowCenter");
				if (s_type == "SelectDerby")
					DrawDerby();
				if (Button(20, "M_Prev"))
					s_answer = "Prev";
				if (Button(215, "M_Cancel"))
				{
					s_answer = "SetAnswer";
					o_value = false;
				}
				if (Button(410, "M_OK"))
				{
					s_answer = "SetAnswer";
					o_value = true;
				}
				if (Button(605, "M_Next"))
					s_answer = "Next";
				break;
		}
		GUI.EndGroup();

		if (s_answer != null)
			Answer(s_answer, o_value);
	}

	/// <summary>The runners ([0] the player's horse) and the two bets on it: a place (1-3), and the first three.</summary>
	void DrawDerby()
	{
		if (a_competitors != null)
			for (int i = 0; i < a_competitors.Length; i++)
				GUI.Label(new Rect(50 + (i / 5) * 360, 320 + (i % 5) * 36, 340, 36), a_competitors[i].s_name, i == 0 ? "label20YellowCenterFrame" : "label20YellowCenter");

		GUI.Label(new Rect(50, 510, 700, 40), Word("M_BetPlace"), "labelLeft");
		for (int i_place = 1; i_place <= 3; i_place++)
			if (GUI.Button(new Rect(50 + (i_place - 1) * 150, 555, 140, 50), Word("M_Place" + i_place), i_place == i_bet1Place ? "buttonActivate" : "buttonEmpty"))
				i_bet1Place = i_place;
		i_bet1 = Stake(555, i_bet1);

		GUI.Label(new Rect(50, 620, 700, 40), Word("M_BetShow"), "labelLeft");
		i_bet2 = Stake(665, i_bet2);
	}

	/// <summary>A stake with its - and + buttons; both stakes together stay within the money.</summary>
	int Stake(float af_y, int ai_bet)
	{
		GUI.Label(new Rect(570, af_y, 120, 50), ai_bet + " " + Word("M_Gold"), "label30YellowCenter");
		if (GUI.Button(new Rect(510, af_y, 50, 50), "-", "buttonEmpty") && ai_bet >= i_betStep)
			ai_bet -= i_betStep;
		if (GUI.Button(new Rect(700, af_y, 50, 50), "+", "buttonEmpty") && i_bet1 + i_bet2 + i_betStep <= profile.money)
			ai_bet += i_betStep;
		return ai_bet;
	}

	void Answer(string as_answer, object ao_value)
	{
		profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		if (as_answer == "Next" || as_answer == "Prev")
		{
			// The dialog stays; the caller opens it again with its next or previous entry.
			if (go_caller != null)
				go_caller.SendMessage(as_answer, SendMessageOptions.DontRequireReceiver);
			return;
		}
		bool b_bet = s_type == "SelectDerby" && true.Equals(ao_value) && a_competitors != null && a_competitors.Length > 0;
		if (b_bet)
		{
			a_competitors[0].i_bet1 = i_bet1;
			a_competitors[0].i_bet1Place = i_bet1Place;
			a_competitors[0].i_bet2 = i_bet2;
		}
		Close(as_answer, ao_value);
		// The stakes are paid when the race runs; a refusal (the horse not fit) opens an attention instead.
		if (b_bet && s_type == string.Empty && i_bet1 + i_bet2 > 0)
			profile.ModifyMoney(-(i_bet1 + i_bet2));
	}
}
