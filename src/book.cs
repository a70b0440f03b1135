/*
 * Shows a recipe book inside the current building, where the player pages through recipes and buys
 * the ones not yet known. Start reads the profile, picks the recipes the building level allows,
 * and builds the localized stat labels. A mouse click opens the window, and ShowBook plays the
 * building and book animations before b_gui lets WindowFunction draw. GetPage fills the shared
 * display fields (price, icons, stat values, labels) for the current page. BuyMixture or Cancel
 * closes the book again through ShowBook(-1), and b_gui2 keeps the window alive until the closing
 * animations end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class book : MonoBehaviour
{
	private GameObject prof;

	private profile properties;

	private float f_bookAlpha;

	/// <summary>
	/// A value of +1 fades in and -1 fades out; WindowFunction passes it to guiGlobal.Fade every
	/// frame.
	/// </summary>
	private int i_bookFadeDirection = -1;

	private float f_deltaAlpha;

	private int i_page;

	/// <summary>
	/// Number of pages added by LoadPages; Next is disabled at this page.
	/// </summary>
	private int i_maxPage;

	private bool b_showPage = false;

	private bool b_turnOff = false;

	private bool b_changeDown = false;

	private bool b_changeUp = false;

	/// <summary>
	/// Recipe strings from the profile that this building may show, one per page, read as
	/// s_pages[i_page - 1].
	/// </summary>
	private UnityScript.Lang.Array s_pages = new UnityScript.Lang.Array();

	private string s_text = string.Empty;

	private bool b_showBook = false;

	private GameObject go_parent;

	private GameObject go_stone;

	/// <summary>
	/// Set when the opening animations finish; WindowFunction draws nothing before then.
	/// </summary>
	private bool b_gui = false;

	/// <summary>
	/// Whether the displayed recipe is already known; switches the page between the purchase view
	/// and the info view.
	/// </summary>
	private bool b_buy = false;

	private int i_recipePrice;

	private GameObject go_tutorial;

	private string s_windowLabel;

	private int i_buildingLevel;

	private int i_strength;

	private int i_speed;

	private int i_stamina;

	private int i_dexterity;

	private int i_reflex;

	private int i_intelligence;

	private string s_description;

	private string s_descriptionData;

	private Texture t_component1;

	private Texture t_component2;

	private Texture t_component3;

	private string s_questionLabel;

	private string s_infoLabel;

	/// <summary>
	/// Keeps OnGUI drawing the window from the click until the closing animations end.
	/// </summary>
	private bool b_gui2 = false;

	/// <summary>
	/// Blocks repeated Cancel or OK clicks once the book has started to close.
	/// </summary>
	private bool b_okCancelClicked = false;

	public GameObject go_camera;

	public GUISkin skin;

	public Texture t_unknownIcon;

	public Texture t_horizontalBar;

	public virtual void Start()
	{
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		go_tutorial = GameObject.Find("Tutorial");
		// The building level limits which recipes LoadPages includes; any other building leaves it
		// at 0.
		switch (profile.currentBuilding)
		{
			case "Granary":
			{
				i_buildingLevel = properties.granaryLevel;
				break;
			}
			case "Blacksmith":
			{
				i_buildingLevel = properties.blacksmithLevel;
				break;
			}
		}
		i_page = 1;
		LoadPages();
		// Six stat labels, one per line, lined up with the six value lines that GetPage writes
		// into s_descriptionData.
		s_description = dictionary.GetWord("M_Strength", profile.language, 2) + ":\n";
		s_description = s_description + (dictionary.GetWord("M_Speed", profile.language, 2) + ":\n");
		s_description = s_description + (dictionary.GetWord("M_Stamina", profile.language, 2) + ":\n");
		s_description = s_description + (dictionary.GetWord("M_Dexterity", profile.language, 2) + ":\n");
		s_description = s_description + (dictionary.GetWord("M_Reflex", profile.language, 2) + ":\n");
		s_description = s_description + (dictionary.GetWord("M_Intelligence", profile.language, 2) + ":");
	}

	public virtual void OnGUI()
	{
		if (b_gui2)
		{
			GUI.skin = skin;
			GUI.depth = 1;
			GUI2.Window(1, new Rect(0, 0, Screen.width, Screen.height), WindowFunction, string.Empty);
		}
	}

	public virtual void OnMouseDown()
	{
		b_gui2 = true;
		mouseCursor.SetCursor("DefaultCursor_icon");
		properties.o_currentIcon.Clear();
		properties.o_currentItem.Clear();
		StartBook();
	}

	public virtual void WindowFunction(int windowID)
	{
		// Drawn only in hi-res mode and only after ShowBook(1) has finished.
		if (profile.b_hiRes && b_gui)
		{
			GUI.BeginGroup(new Rect(Screen.width / 2 - 305, (Screen.height - 128) / 2 - 296, 610, 595));
			guiGlobal.SetAlpha(f_bookAlpha);
			if (i_bookFadeDirection == 1)
			{
				f_bookAlpha = guiGlobal.Fade(i_bookFadeDirection, 1, f_bookAlpha, 2);
			}
			if (i_bookFadeDirection == -1)
			{
				f_bookAlpha = guiGlobal.Fade(i_bookFadeDirection, 0, f_bookAlpha, 2);
			}
			GUI.Box(new Rect(0, 27, 610, 568), string.Empty, "boxGreenNoAlpha");
			GUI.Label(new Rect(190, 0, 230, 70), s_windowLabel, "labelUpgrade40YellowCenterFrame");
			GUI.Label(new Rect(20, 60, 200, 200), t_component1, "labelNull");
			GUI.Label(new Rect(205, 60, 200, 200), t_component2, "labelNull");
			GUI.Label(new Rect(390, 60, 200, 200), t_component3, "labelNull");
			GUI.Label(new Rect(30, 279, 550, 2), t_horizontalBar, "labelNull");
			GUI.Label(new Rect(30, 477, 550, 2), t_horizontalBar, "labelNull");
			GUI.Label(new Rect(410, 302, 120, 150), s_description, "label14Yellow");
			GUI.Label(new Rect(528, 302, 30, 150), s_descriptionData, "label14YellowRight");
			if (GUI.Button(new Rect(349, 498, 64, 64), string.Empty, "buttonCancel"))
			{
				if (!b_okCancelClicked)
				{
					b_okCancelClicked = true;
					i_bookFadeDirection = -1;
					StartCoroutine(ShowBook(-1));
				}
			}
			// Prev and Next are disabled at the first and last page, which keeps ChangePage inside
			// 1 to i_maxPage.
			GUI.enabled = i_page > 1;
			if (GUI.Button(new Rect(39, 498, 64, 64), string.Empty, "buttonPrev"))
			{
				ChangePage(-1);
			}
			GUI.enabled = i_page < i_maxPage;
			if (GUI.Button(new Rect(197, 498, 64, 64), string.Empty, "buttonNext"))
			{
				ChangePage(1);
			}
			GUI.enabled = true;
			// An unknown recipe shows the question, its price and an OK button; a known recipe
			// shows its description instead.
			if (!b_buy)
			{
				GUI.Label(new Rect(41, 301, 350, 80), s_questionLabel, "labelUpgrade30Yellow");
				GUI.Label(new Rect(75, 400, 350, 72), string.Empty + i_recipePrice + " " + dictionary.GetWord("M_Gold", profile.language, 2), "labelUpgrade60Red");
				if (GUI.Button(new Rect(507, 498, 64, 64), string.Empty, "buttonOK"))
				{
					if (!b_okCancelClicked)
					{
						BuyMixture(s_text);
					}
				}
			}
			else
			{
				GUI.Label(new Rect(41, 301, 350, 210), s_infoLabel, "labelUpgrade30Yellow");
			}
			GUI.EndGroup();
		}
	}

	public virtual void WindowFunction2(int windowID)
	{
	}

	public virtual void StartBook()
	{
		GetPage(i_page);
		i_bookFadeDirection = 1;
		StartCoroutine(ShowBook(i_bookFadeDirection));
		b_okCancelClicked = false;
	}

	/// <summary>
	/// Opening (1) plays the building's book animation, then the book's own Open, and only then
	/// enables drawing and blur. Closing (-1) waits a second, turns off the blur, plays Close and
	/// then the building animation, and finally clears both drawing flags. A building other than
	/// Granary or Blacksmith skips the building animation.
	/// </summary>
	public virtual IEnumerator ShowBook(int ai_fadeDirection)
	{
		if (ai_fadeDirection == 1)
		{
			if (profile.currentBuilding == "Granary")
			{
				transform.parent.animation.Play("GranaryBookOpen");
				yield return new WaitForSeconds(transform.parent.animation["GranaryBookOpen"].length);
			}
			if (profile.currentBuilding == "Blacksmith")
			{
				transform.parent.animation.Play("SmithBookOpen");
				yield return new WaitForSeconds(transform.parent.animation["SmithBookOpen"].length);
			}
			animation.Play("Open");
			yield return new WaitForSeconds(animation["Open"].length);
			b_gui = true;
			if (go_camera != null)
			{
				SwitchBlur(true);
			}
		}
		if (ai_fadeDirection == -1)
		{
			yield return new WaitForSeconds(1f);
			if (go_camera != null)
			{
				SwitchBlur(false);
			}
			animation.Play("Close");
			yield return new WaitForSeconds(animation["Close"].length);
			if (profile.currentBuilding == "Granary")
			{
				transform.parent.animation.Play("GranaryBookClose");
				yield return new WaitForSeconds(transform.parent.animation["GranaryBookClose"].length);
			}
			if (profile.currentBuilding == "Blacksmith")
			{
				transform.parent.animation.Play("SmithBookClose");
				yield return new WaitForSeconds(transform.parent.animation["SmithBookClose"].length);
			}
			b_gui = false;
			b_gui2 = false;
		}
	}

	/// <summary>
	/// The building picks a component prefix, Herb or Metal. Each s_herbCombination entry starting
	/// with that prefix becomes a page when the item in its field 3 has a level no higher than the
	/// building level. Fields 0 to 2 name the components used for the icons.
	/// </summary>
	public virtual void LoadPages()
	{
		string s_component = null;
		int i_tmp = default(int);
		string[] s_tmpS = null;
		s_pages.Clear();
		switch (profile.currentBuilding)
		{
			case "Granary":
			{
				s_questionLabel = dictionary.GetWord("M_ResearchDrugQuestion", profile.language, 3);
				s_component = "Herb";
				break;
			}
			case "Blacksmith":
			{
				s_questionLabel = dictionary.GetWord("M_ResearchShoeQuestion", profile.language, 3);
				s_component = "Metal";
				break;
			}
		}
		int i_number = 0;
		int i_max = properties.s_herbCombination.Length;
		while (i_number < i_max)
		{
			if (properties.s_herbCombination[i_number].StartsWith(s_component))
			{
				s_tmpS = properties.s_herbCombination[i_number].Split(new char[]{ ',' });
				i_tmp = UnityScript.Lang.UnityBuiltins.parseInt(properties.GetItemProperty(s_tmpS[3], "level"));
				if (i_buildingLevel >= i_tmp)
				{
					s_pages.Add(properties.s_herbCombination[i_number]);
					i_maxPage++;
				}
			}
			i_number++;
		}
	}

	public virtual void ChangePage(int ai_direction)
	{
		i_page += ai_direction;
		GetPage(i_page);
	}

	/// <summary>
	/// Loads the recipe at the 1-based ai_page. An unknown recipe costs three times field 5 of the
	/// product's properties, so 40 gives 120 gold, and shows question marks and unknown icons. A
	/// known recipe shows property fields 15 to 19 and 22, in the order of the s_description
	/// labels.
	/// </summary>
	public virtual void GetPage(int ai_page)
	{
		string[] s_tmpS = null;
		string[] s_tmpProperties = null;
		s_text = string.Empty;
		s_text = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(s_pages[ai_page - 1], typeof(string));
		i_recipePrice = 0;
		b_buy = GetRecipeStatus(s_text);
		s_tmpS = s_text.Split(new char[]{ ',' });
		s_tmpProperties = properties.GetItemProperties(s_tmpS[3]);
		if (!b_buy)
		{
			i_recipePrice = UnityScript.Lang.UnityBuiltins.parseInt(s_tmpProperties[5]) * 3;
			LoadComponentsIcon("Unknown");
			s_descriptionData = "?\n";
			s_descriptionData = s_descriptionData + "?\n";
			s_descriptionData = s_descriptionData + "?\n";
			s_descriptionData = s_descriptionData + "?\n";
			s_descriptionData = s_descriptionData + "?\n";
			s_descriptionData = s_descriptionData + "?\n";
		}
		else
		{
			LoadComponentsIcon(s_text);
			s_descriptionData = s_tmpProperties[15] + "\n";
			s_descriptionData = s_descriptionData + (s_tmpProperties[16] + "\n");
			s_descriptionData = s_descriptionData + (s_tmpProperties[17] + "\n");
			s_descriptionData = s_descriptionData + (s_tmpProperties[18] + "\n");
			s_descriptionData = s_descriptionData + (s_tmpProperties[19] + "\n");
			s_descriptionData = s_descriptionData + (s_tmpProperties[22] + "\n");
		}
		switch (profile.currentBuilding)
		{
			case "Granary":
			{
				// Both buildings key the info text by M_ plus the product name.
				s_infoLabel = dictionary.GetWord("M_" + s_tmpS[3], profile.language, 3);
				break;
			}
			case "Blacksmith":
			{
				s_infoLabel = dictionary.GetWord("M_" + s_tmpS[3], profile.language, 3);
				break;
			}
		}
		s_windowLabel = dictionary.GetWord("M_Page", profile.language, 2) + " " + ai_page;
	}

	/// <summary>
	/// Linear search of the profile's known mixtures that stops at the first equal entry; the whole
	/// recipe string must match.
	/// </summary>
	public virtual bool GetRecipeStatus(string as_mixture)
	{
		bool b_recipe = false;
		int i_number = default(int);
		while (i_number < properties.s_goodMixtures.length && !b_recipe)
		{
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(properties.s_goodMixtures[i_number], as_mixture))
			{
				b_recipe = true;
			}
			i_number++;
		}
		return b_recipe;
	}

	public virtual void BuyMixture(string as_recipe)
	{
		// With enough gold, the price is deducted, the recipe is recorded in the profile, and the
		// page is reloaded so it now shows as known.
		if (profile.money >= i_recipePrice)
		{
			b_buy = true;
			profile.ModifyMoney(i_recipePrice * -1);
			properties.AddMixtureNote(as_recipe);
			GetPage(i_page);
		}
		else
		{
			// Otherwise the book closes and the tutorial object gets a notice, its title and text
			// joined by a semicolon.
			b_okCancelClicked = true;
			StartCoroutine(ShowBook(-1));
			go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_NotEnoughMoney", profile.language, 3));
			go_tutorial.SendMessage("ResetCaller");
		}
	}

	public virtual void LoadComponentsIcon(string as_recipe)
	{
		string[] s_iconsS = null;
		// "Unknown" selects three unknown icons. Otherwise the first three comma fields are names
		// loaded from Resources as Icons/<name>_icon_off.
		if (as_recipe == "Unknown")
		{
			t_component1 = t_unknownIcon;
			t_component2 = t_unknownIcon;
			t_component3 = t_unknownIcon;
		}
		else
		{
			s_iconsS = as_recipe.Split(new char[]{ ',' });
			t_component1 = (Texture)Resources.Load("Icons/" + s_iconsS[0] + "_icon_off");
			t_component2 = (Texture)Resources.Load("Icons/" + s_iconsS[1] + "_icon_off");
			t_component3 = (Texture)Resources.Load("Icons/" + s_iconsS[2] + "_icon_off");
		}
	}

	public virtual void SwitchBlur(bool ab_switch)
	{
		// The blur component is fetched by name and its enabled property set through the runtime,
		// so its type is never referenced here; callers check go_camera before calling.
		object o_blur = go_camera.GetComponent("BlurEffect");
		Boo.Lang.Runtime.RuntimeServices.SetProperty(o_blur, "enabled", ab_switch);
	}

	public virtual void Main()
	{
	}
}
