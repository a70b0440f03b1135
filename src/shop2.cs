/*
 * Runs the in-building shop: Start caches the profile and horse-select components, loads the
 * building's inventory items and, in the Stable, fills free boxes with placeholder records. OnGUI
 * draws a shop toggle; turning it on calls Init, which picks the item family for the current
 * building and calls ItemRefresh. ItemRefresh rebuilds o_items from the inventory, and ShowIcons
 * groups them by typeName into o_shownItems with piece counts. The grouped icons are drawn on an
 * arc from IconPositions, and clicking one stores it in properties.o_currentIcon and remembers its
 * index in i_itemIdx for BuyItem. s_itemType must be set before ShowIcons runs, because it decides
 * which items are shown.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class shop2  : MonoBehaviour
{
	private GameObject			prof;
	private profile				properties						= null;
	private GameObject			go_horseSelect					= null;	
	private horseSelect			sc_horseSelect					= null;
	private Array				o_items							= new Array();
	private Array				o_shownItems					= new Array();
	private int 				i_showType;
	private int	 				i_itemIdx						= 0;
	private string[]			s_description					= {				string.Empty,
				            															string.Empty,
				            															string.Empty,
				            															string.Empty,
				            															string.Empty
			            														};
	private int					i_level							= 0;
	private int					i_strength						= 0;
	private int					i_speed							= 0;
	private int					i_stamina						= 0;
	private int					i_dexterity						= 0;
	private int					i_reflex						= 0;
	private int					i_intelligence					= 0;
	private string				s_itemType						= string.Empty;
	private GameObject			go_horseItem;
	private Vector2[] 			v_iconPosition;
	private Vector2				v_iconOffset;
	private int 				i_iconIdx 						= 0;
	private int 				i_maxIcon;
	private bool				b_mixing						= false;
	public bool					b_gui							= true;
	private bool				b_showIcon						= false;
	private Matrix4x4			tRotation;
	private bool				b_manufacturerPosition			= false;
	private string				s_tooltip;
	private	bool				b_tooltip						= false;
	public GameObject			go_manufacturer;
	public bool					b_shop 							= false;	
	private bool				b_tooltip2						= false;
	public GUISkin				skin							= null;
	private GameObject			go_tutorial;
	private string				s_tutorialText;

	// Use this for initialization
	public void Start()
	{
		// Every later call reads properties and sc_horseSelect, so these objects must exist when
		// Start runs.
		prof 					= GameObject.Find("profile");
		properties				= (profile)prof.GetComponent(typeof(profile));
	    go_horseSelect			= GameObject.Find("HorseSelect");
	    sc_horseSelect			= (horseSelect)go_horseSelect.GetComponent(typeof(horseSelect));
		go_tutorial				= GameObject.Find("Tutorial");


		LoadIcons();
		
		// Placeholder boxes are only created in the Stable; showing the toggle is also limited to
		// the Stable here.
		if(profile.currentBuilding == "Stable")
		{
			MakeEmptyBox(true);
			b_showIcon = true;
		}
		s_tooltip = dictionary.GetWord("T_Shop", profile.language, 2);

		s_tutorialText = dictionary.GetWord("M_ShopTutorial", profile.language, 2);
		// The asterisk joins the two tutorial pages into one string that InitTutorialPages
		// receives.
		s_tutorialText = s_tutorialText + "*";
		s_tutorialText = s_tutorialText + dictionary.GetWord("M_ShopTutorial", profile.language, 3);
	}
	
	public void OnGUI()
	{
	
		Rect		rect;
		Texture		t_icon;
		string		s_text 							= null;



		if(b_gui)
		{
		rect					= new Rect();

		// Everything below is drawn only while b_gui is true, and SetShopIcon switches that flag.
		GUI.skin				= skin;
		GUI.depth 				= 2;
	
		if(b_showIcon)
			b_shop					= GUI.Toggle(new Rect(Screen.width / 2 - 64, 0, 128, 128), b_shop, string.Empty, "toggleShop");
		// GUI.changed together with the new toggle value tells apart the frame the shop was opened
		// from the frame it was closed.
		if(b_shop && GUI.changed)
		{
			profile.PlayAudioClip(	"Money_1", 
			                      	transform.position,
									profile.f_soundVolume);

			Init();

			if(profile.b_tutorial)
			{
				go_tutorial.SendMessage("InitTutorialPages", s_tutorialText);
				mouseCursor.SetTooltip(false, string.Empty);
				b_tooltip = false;
			}

			if(profile.currentBuilding == "Stable")
			{
				mouseCursor.SetCursor("DefaultCursor_icon");
		
				// Opening the shop in the Stable drops any held item or icon so the cursor starts
				// empty.
				properties.o_currentItem.Clear();
				properties.o_currentIcon.Clear();
				// In the Stable the arc is centred a quarter of the screen width across and a
				// third of the screen height down, for example (480, 360) on a 1920x1080 screen.
				v_iconOffset	= new Vector2(	(Screen.width / 4),
				                         		(Screen.height / 3));
				// A box holding a placeholder record has no horse, so the lamp is only focused for
				// a real horse.
				if(!profile.horsesProperties[properties.boxIdx].StartsWith("Empty"))
				{
				ItemRefresh("Lamp");
				GameObject.Find("Lamp").BroadcastMessage("SetFocus");
				}
	
				if(properties.g_horse != null)
					properties.g_horse.SendMessage("SetCareingAnim", 0);
				

				mouseCursor.SetTooltip(false, string.Empty);
				b_tooltip = false;
			}
			
		}

		// Closing the shop resets the cursor and the held item, then tells the manufacturer, the
		// focused item and the horse.
		if(!b_shop && GUI.changed)
		{
			if(profile.b_tutorial)
			{
				mouseCursor.SetTooltip(false, string.Empty);
				b_tooltip = false;
			}
			
			if(profile.currentBuilding == "Stable")
			{
				mouseCursor.SetCursor("DefaultCursor_icon");
		
				properties.o_currentItem.Clear();
				properties.o_currentIcon.Clear();
			}
			
			profile.PlayAudioClip(	"Money_1", 
			                      	transform.position,
									profile.f_soundVolume);
			
			if(go_manufacturer != null)
				go_manufacturer.SendMessage("ShopOff", SendMessageOptions.DontRequireReceiver);
			if(properties.go_item != null)
				properties.go_item.SendMessage("LostFocus", SendMessageOptions.DontRequireReceiver);
			
			if(properties.g_horse != null)
				properties.g_horse.SendMessage("SetShop", b_shop);
		}

		// In tutorial mode a tooltip shows while the mouse is over the closed toggle. b_tooltip
		// makes each show or hide call happen once per enter or leave, not on every frame.
		if(!b_shop && profile.b_tutorial)
		{
			if(new Rect(Screen.width / 2 - 64, 0, 128, 128).Contains(Event.current.mousePosition) && !b_tooltip)
			{
				mouseCursor.SetTooltip(true, s_tooltip);
				b_tooltip = true;
			}

			if(!new Rect(Screen.width / 2 - 64, 0, 128, 128).Contains(Event.current.mousePosition) && b_tooltip)	
			{
				mouseCursor.SetTooltip(false, string.Empty);
				b_tooltip = false;
			}

		}
				
		
		if(b_shop)
		{
				
			// Only Anvil and Mortar set up an arc layout, so other item types draw no icons here.
			switch(s_itemType)
			{
				case("Anvil"):
					v_iconPosition 				= IconPositions(210, 135, 405, 9);
					i_maxIcon					= 9;
					b_mixing					= true;
					break;
					
				case("Mortar"):
					// On screens narrower than 1280 pixels the Mortar arc uses a radius of 220
					// instead of 240.
					if(Screen.width < 1280)
						v_iconPosition 				= IconPositions(220, 155, 385, 9);
					else
						v_iconPosition 				= IconPositions(240, 155, 385, 9);
					i_maxIcon					= 9;
					b_mixing					= true;
					break;
			}	
				
			if(s_itemType != string.Empty)
			{
				for(int i = 0; i < i_maxIcon; i++)
				{
								
					// i_iconIdx is a paging offset, and slots past the end of o_shownItems are
					// skipped.
					if(o_shownItems.length > (i + i_iconIdx))
					{
						if(b_mixing)
						{
							rect 						= new Rect(	v_iconPosition[i].x + v_iconOffset.x,
						                          				v_iconPosition[i].y + v_iconOffset.y,
						                          				128,
						                          				128);
						}

						if(rect.Contains(Event.current.mousePosition))
							t_icon					= ((Item)o_shownItems[(i + i_iconIdx)]).t_textureGlow;
						else
							t_icon					= ((Item)o_shownItems[(i + i_iconIdx)]).t_texture;

						if(t_icon == null)
							t_icon 					= ((Item)o_shownItems[(i + i_iconIdx)]).t_texture;
						
						GUI.enabled 				= ((Item)o_shownItems[i]).b_enabled; 
						
						if(GUI.Button(rect, t_icon, "buttonEmpty"))
						{
							// b_active holds whether the player can afford the item (money >=
							// gold). Otherwise a not-enough-money notice is shown.
							if(((Item)o_shownItems[i]).b_active)
							{
								// Clicking the icon that is already selected deselects it and
								// resets i_itemIdx to 0.
								if(properties.o_currentIcon.typeName == ((Item)o_shownItems[(i + i_iconIdx)]).typeName)
								{
									mouseCursor.SetCursor("DefaultCursor_icon");
									properties.o_currentIcon.Clear();
									i_itemIdx 		= 0;					
								}
								else
								{
									mouseCursor.SetCursor(((Item)o_shownItems[(i + i_iconIdx)]).t_texture);
										
									properties.o_currentIcon.SetProperties(((Item)o_shownItems[(i + i_iconIdx)]).GetProperties());
									
									properties.o_currentItem.Clear();
									// i_itemIdx records which shown entry BuyItem later decrements
									// or removes.
									i_itemIdx		= (i + i_iconIdx);
								}
							}
							else
							{
								s_text	= dictionary.GetWord("M_Attention", profile.language, 2) + ";";
								s_text	= s_text + dictionary.GetWord("M_NotEnoughMoney", profile.language, 3);
								go_tutorial.SendMessage("InitAttention", s_text);
							}
						}
						// The number drawn at the icon's corner is the stacked piece count from
						// ShowIcons.
						GUI.Label(new Rect(rect.x + 15, rect.y + 5, 32, 32), string.Empty + ((Item)o_shownItems[i]).i_piece, "labelYellow20CenterFrame");
					}
				}
			}
		}
		}
	}

	public void OnDisable()
	{
		// Removing the placeholders here means they exist only while this component is enabled.
		MakeEmptyBox(false);
	}

	public void GetItemDescription(Item ao_item)
	{


		// Colts get a short description with level, price and a localized super-horse text. Other
		// items list their stats in two columns.
		if(ao_item.type == "Colt")
		{
			s_description[0]				= dictionary.GetWord("M_Info", profile.language, 2);
			s_description[1]				= dictionary.GetWord("M_Level", profile.language, 2) + ": " + ao_item.level;
			s_description[2]				= dictionary.GetWord("M_Price", profile.language, 2) + ": " + ao_item.gold;
			s_description[3]				= dictionary.GetWord(ao_item.superHorseType, profile.language, 3) + "\n"; 
			
			
		}
		else
		{
		
			s_description[0]				= dictionary.GetWord("M_Info", profile.language, 2);
			s_description[1]				= dictionary.GetWord("M_Level", profile.language, 2) + ": " + ao_item.level;
			s_description[2]				= dictionary.GetWord("M_Price", profile.language, 2) + ": " + ao_item.gold;
			s_description[3]				= dictionary.GetWord("M_Strength", profile.language, 2) + ": " + ao_item.strength + "\n"; 
			s_description[3]				+= dictionary.GetWord("M_Speed", profile.language, 2) + ": " + ao_item.speed + "\n";
			s_description[3]				+= dictionary.GetWord("M_Stamina", profile.language, 2) + ": " + ao_item.stamina + "\n";
			// Regeneration is shown as a percentage above 100, for example relaxRegeneration 5000
			// gives 5000/1000 + 100 = 105%.
			s_description[3]				+= dictionary.GetWord("M_Relax", profile.language, 2) + ": " + ((ao_item.relaxRegeneration / 1000) + 100) + "%";

			s_description[4]				= dictionary.GetWord("M_Dexterity", profile.language, 2) + ": " + ao_item.dexterity + "\n";
			s_description[4]				+= dictionary.GetWord("M_Reflex", profile.language, 2) + ": " + ao_item.reflex + "\n";
			s_description[4]				+= dictionary.GetWord("M_Intelligence", profile.language, 2) + ": " + ao_item.intelligence +  "\n";
			s_description[4]				+= dictionary.GetWord("M_Mood", profile.language, 2) + ": " + ((ao_item.moodRegeneration / 1000)+ 100) + "%";
		}
		
		
	}

	/// <summary>
	/// Coroutine: it waits half a second before rebuilding, and stores ai_type so that later
	/// ItemRefresh calls reuse it.
	/// </summary>
	public IEnumerator Refresh(int ai_type)
	{
		i_showType						= ai_type;
		yield return new WaitForSeconds(0.5f);
		ShowIcons(ai_type);
		SetIconActiveFlag();
		
		yield break;
	}

	// To adapt the icon that is below the mouse cursor.
	public void SetIconOffset(string as_itemType)
	{
		Vector2						v;
		
		
		// Input.mousePosition counts y from the bottom, while GUI counts it from the top, so y is
		// flipped to GUI space.
		v							= new Vector2(	Input.mousePosition.x,
		                    	              		Screen.height - Input.mousePosition.y);
		
		if(as_itemType == "Mortar" || as_itemType == "Anvil")
		{
			// For manufacturer types the offset only follows the mouse when SetIconPosition has
			// enabled it, and it is shifted by (-100, -200) so the arc sits around the cursor.
			if(b_manufacturerPosition)
				v_iconOffset			= new Vector2(	v.x - 100,
				                      					v.y - 200);
		}
		else
			v_iconOffset			= v;
	}
	
	public void ItemRefresh(string as_itemType)
	{

		LoadIcons();
		
		// The requested type is kept only while the shop is open. Otherwise s_itemType stays as it
		// was and the rebuilt list uses the old filter.
		if(b_shop)
			s_itemType				= as_itemType;
		
		// Rebuilding the list resets paging to the first icon.
		i_iconIdx 					= 0;
		ShowIcons(i_showType);				
		SetIconActiveFlag();
	}

	public void MakeEmptyBox(bool ab_make)
	{
		int							i_freeBox;
		int							idx;

		idx								= 0;
		
		// Placeholders are only added when more boxes are owned than horses. Any existing
		// placeholders in boxes 1 to 12 are cleared first, so repeated calls do not stack them.
		if(ab_make && properties.i_boxNumber > properties.horseNumber)
		{
			for(int i = 1; i <= 12; i++)
			{
				if(profile.horsesProperties[i] == "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,")
					profile.horsesProperties[i] 	= string.Empty;
			}

			// The number of free boxes to fill, for example 5 boxes and 3 horses gives 2
			// placeholders in the first two empty slots from index 1.
			i_freeBox							= (properties.i_boxNumber - properties.horseNumber);
			
			while(i_freeBox > 0 && idx <= 12)
			{
				idx								+= 1;
				if(profile.horsesProperties[idx] == string.Empty) 
				{
					profile.horsesProperties[idx]	= "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,";
					i_freeBox						-= 1;
				}
			}
		}

		if(!ab_make)
		{

			for(int i = 1; i <= 12; i++)
			{
				if(profile.horsesProperties[i] == "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,")
					profile.horsesProperties[i] 	= string.Empty;
			}


		}
	}
	
	public void LoadIcons()
	{
		string[]					s_values					= null;
		Item						o_item						= null;
		string[]					s_propertyItem				= null;	
		
		
		o_items.Clear();

		
		for(int i = 0; i < properties.s_itemInventory.Length; i++)
		{
			
			// Inventory records are comma-separated. Field 4 names the building the item belongs
			// to, and field 7 holds ';'-separated properties.
			s_values				= properties.s_itemInventory[i].Split(","[0]);
			
			
			if(s_values[4] == profile.currentBuilding)
			{
				o_item									= new Item();

				o_item.SetProperties(properties.s_itemInventory[i]);
				
				o_item.t_texture 						= (Texture)Resources.Load("Icons/" + o_item.icon + "_off");
				o_item.t_textureGlow 					= (Texture)Resources.Load("Icons/" + o_item.icon + "_on");		
				// Affordability is worked out at load time and refreshed later by
				// SetIconActiveFlag.
				o_item.b_active							= (profile.money >= o_item.gold);
				

				s_propertyItem							= s_values[7].Split(";"[0]);
			
				// The first entry of field 7 is the collider name, which BuyItem uses to pick the
				// drug animation.
				o_item.s_collider						= s_propertyItem[0];
				
				o_items.Add(o_item);
			}
		}
	}

	public void ShowIcons(int ai_type)
	{
		ArrayList					o_itemTypes					= new ArrayList();
		bool						b_repeated					= false;
		int							i_piece;
		Item						o_item						= null;


		// Only Anvil (Metal) and Mortar (Herb) add a type family. For any other s_itemType the
		// list stays empty, so o_shownItems comes out empty.
		switch(s_itemType)
		{
			case "Anvil":		o_itemTypes.Add("Metal");
								break;
			case "Mortar":		o_itemTypes.Add("Herb");
								break;
		}
	
		o_shownItems.Clear();

		foreach(Item o_item_t in o_items)
		{
		
			// The last two characters of typeName are removed to get the family, for example
			// "Herb03" becomes "Herb".
			if(o_itemTypes.Contains(o_item_t.typeName.Substring(0, o_item_t.typeName.Length - 2)))
			{
				b_repeated				= false;
			
				// Items with the same typeName are stacked into one shown entry, and its i_piece
				// is raised for each duplicate.
				foreach(Item o_shown in o_shownItems)
				{
					if(o_item_t.typeName == o_shown.typeName)
					{
						b_repeated		= true;
						i_piece			= o_shown.i_piece;
						o_shown.i_piece	= ++i_piece;
					}
						
				}	
				if(!b_repeated)
				{
					// A new Item copy is built from the properties, so changing piece counts does
					// not change the entries in o_items.
					o_item				= new Item();
					o_item.SetProperties(o_item_t.GetProperties());
					
					o_item.t_texture 	= (Texture)Resources.Load("Icons/" + o_item.icon + "_off");
					o_item.t_textureGlow= (Texture)Resources.Load("Icons/" + o_item.icon + "_on");
					o_item.b_active 	= (profile.money >= o_item.gold);
					
					o_shownItems.Add(o_item);
				}
			}
		}

	}

	public bool BuyItem(Item ao_item)
	{

		bool						b_itemAdded					= false;
		int							i_piece						= 0;
		
		
		// Normal equipment goes through properties.AddItem. Ingredients (Herb or Metal) and items
		// with a non-zero counter take the else branch and are handed to the manufacturer.
		if(ao_item.counter == 0 && !ao_item.typeName.StartsWith("Herb") 
									&& !ao_item.typeName.StartsWith("Metal"))
		{
			b_itemAdded			= properties.AddItem(ao_item);
			if(b_itemAdded)
			{
												
				// A gold value of -1 marks an item that is not bought with money. For it, the
				// manufacturer is reset instead of money being charged.
				if(ao_item.gold != -1)
				{								
					profile.ModifyMoney(ao_item.gold * -1);
									
					// Special Mood items only row a visual animation.
					//New Drug do not dissapear from the shop
					if(ao_item.typeName != "Drug01" && !ao_item.typeName.StartsWith("Mood"))
					{
						properties.RemoveInventoryItem(ao_item.typeName);
						// Removes the entry chosen in OnGUI, so this depends on i_itemIdx still
						// pointing at the selected icon.
						o_shownItems.RemoveAt(i_itemIdx);
					}
				}
				else
				{	
					go_manufacturer.SendMessage("Init");
				}


				// special drug animation
				if(ao_item.typeName.StartsWith("Drug"))
				{
					// The drug's collider decides which idle animation the horse plays next,
					// eating for the feeder and drinking for the blotter.
					if(ao_item.s_collider == "Feeder")
						properties.g_horse.SendMessage("SetNextAnim", "IdleEat1");
					if(ao_item.s_collider == "Blotter")
						properties.g_horse.SendMessage("SetNextAnim", "IdleDrink1");


				}
				
				mouseCursor.SetCursor("DefaultCursor_icon");
				properties.o_currentIcon.Clear();
				
			}
			
			// refresh the horse item flag to activate icons.
			sc_horseSelect.ShowHorseItems();
		}
		else
		{
			profile.ModifyMoney(ao_item.gold * -1);
			properties.RemoveInventoryItem(ao_item.typeName);
			
			//We have to remove the icon if it's the last one.			
			if(((Item)o_shownItems[i_itemIdx]).i_piece > 1)
			{
				i_piece					= ((Item)o_shownItems[i_itemIdx]).i_piece;
				((Item)o_shownItems[i_itemIdx]).i_piece 	= --i_piece;
				((Item)o_shownItems[i_itemIdx]).b_enabled 	= false;
			}
			else
				o_shownItems.RemoveAt(i_itemIdx);
			
			go_manufacturer.SendMessage("AddComponent", ao_item.typeName);
			mouseCursor.SetCursor("DefaultCursor_icon");
			properties.o_currentIcon.Clear();
			AudioSource.PlayClipAtPoint((AudioClip)Resources.Load(@"Sound/FXGUI/Good_1"), transform.position); 
			SetIconActiveFlag();
			// This branch always reports success.
			b_itemAdded				= true;
			
		}

		return b_itemAdded;
	}

	public bool BuyHorse(Item ao_horse)
	{
		bool						b_boughtHorse				= false;
		int							i_number					= 0;
		string						s_number					= string.Empty;
		string						s_name						= string.Empty;
		
		
		// The price is only compared with money here, and no money is taken in this method.
		if(ao_horse.gold <= profile.money)
		{
			i_number				= Random.Range(0, 30);
			
			// The number is zero-padded to two digits, for example 7 gives "07" and 23 gives
			// "023", which becomes "23". Range(0, 30) yields 0 to 29.
			s_number				= "0" + i_number;
			s_number				= s_number.Substring(s_number.Length - 2, 2);
			
			s_name					= dictionary.GetWord("HorseName" + s_number, profile.language, 2);
			
			// A new name is drawn until the profile has no horse with the same name.
			while(properties.GetSameHorseName(s_name))
			{
				i_number			= Random.Range(0, 30);
				
				s_number			= "0" + i_number;
				s_number			= s_number.Substring(s_number.Length - 2, 2);
				
				s_name				= dictionary.GetWord("HorseName" + s_number, profile.language, 2);
			}
			ao_horse.typeName		= s_name;
			
			//Horse to bring equipped
			ao_horse.items          = ao_horse.tempData + ";Blotter00;Feeder00;Bucket00;" +
				"Lamp00;Sponge00;Groomer00;Heelbrush00;Manecomb00;Maneknife00;Henna00";
			// Range(70, 91) yields 70 to 90, so the starting mood is between 7,000,000 and
			// 9,000,000.
			ao_horse.mood			= Random.Range(70, 91) * 100000;
			ao_horse.tempData 		= string.Empty;
			ao_horse.icon 			= string.Empty;
			// Picks one of the material variants 1 to 5.
			ao_horse.material		= "Superhorse00Diff0" + Random.Range(1, 6);
			profile.horsesProperties[properties.boxIdx]		= ao_horse.GetProperties();
			
			properties.horseNumber	+= 1;
			b_boughtHorse			= true;
			
			// The record goes into the currently selected box, and the horse count goes up so that
			// MakeEmptyBox counts one fewer free box.
			go_horseSelect.SendMessage("ShowEmptyBoxCollider", properties.boxIdx);		
		}
		
		return b_boughtHorse;

	}

	public void SetIconActiveFlag()
	{
		foreach(Item o_item in o_shownItems)
		{
			o_item.b_active		= (profile.money >= o_item.gold);
		}
	}

	public void SetShop(bool ab_value)
	{
		b_shop = ab_value;
		// Init must run after b_shop changes, because it branches on the new value.
		Init();
	}
	
	public void RegisterItem(GameObject ago_item)
	{
		go_horseItem 						= ago_item;
	}
	
	public void Init()
	{
		// Clearing s_itemType hides all icons until a building-specific ItemRefresh sets a type
		// again.
		s_itemType							= string.Empty;
		
		if(properties.g_horse != null)
			properties.g_horse.SendMessage("SetShop", b_shop);
	
		if(b_shop)
		{
			if(go_manufacturer != null)
				go_manufacturer.SendMessage("Init",  SendMessageOptions.DontRequireReceiver);
			if(go_horseItem != null)
			{
				mouseCursor.SetCursor("DefaultCursor_icon");
				// A horse item that was hidden while being carried is shown again, and the
				// reference is dropped.
				go_horseItem.renderer.enabled 	= true;
				go_horseItem 					= null;
			}
			
			if(profile.currentBuilding == "Stable" && properties.g_horse == null)
			{
				ItemRefresh("Colt");
			}
		
			if(profile.currentBuilding == "Granary")
			{
					ItemRefresh("Mortar");

					// The Mortar needs at least three distinct ingredient stacks. With fewer, a
					// notice is shown and SetShop(false) closes the shop again through a second
					// Init call.
					if(o_shownItems.length < 3)
					{
						string 	s_text 	= dictionary.GetWord("M_Attention", profile.language, 2) + ";";
						s_text	= s_text + dictionary.GetWord("M_NotEnoughIngredients", profile.language, 3);
						go_tutorial.SendMessage("InitAttention", s_text);
						SetShop(false);
					
						if(go_manufacturer != null)
							go_manufacturer.SendMessage("ShopOff", SendMessageOptions.DontRequireReceiver);
	
					}

			}
			
			if(profile.currentBuilding == "Blacksmith")
			{
				ItemRefresh("Anvil");
			}
			
				
		}

		if(!b_shop)
		{
			mouseCursor.SetCursor("DefaultCursor_icon");
			properties.o_currentIcon.Clear();
			properties.o_currentItem.Clear();
		}
	}

	public Vector2[] IconPositions(float af_radius, float	af_fromAngle, 
		                             float	af_toAngle,	object ai_piece)
	{
		
		float f_angle;
		float f_step;
		Vector2[] v						= null;
		
		// Creates an array of ai_piece Vector2 values. ai_piece is an object and is unboxed to
		// int.
		v								= (Vector2[])Boo.Lang.Builtins.array(typeof(Vector2), (int)ai_piece);
		
		f_angle							= af_fromAngle;
		// The angles are spread evenly with both ends included, for example 9 pieces from 135 to
		// 405 degrees gives steps of 270/8 = 33.75 degrees, three quarters of a circle.
		f_step							= ((af_toAngle - af_fromAngle) / ((int)ai_piece - 1));
		
		for(int i = 0; i < (int)ai_piece; i++)
		{
			// The positions are relative to the circle centre. OnGUI adds v_iconOffset and uses
			// each one as the top-left corner of a 128-pixel icon.
			v[i].x							= Mathf.Cos(f_angle * Mathf.Deg2Rad) * af_radius;
			v[i].y							= Mathf.Sin(f_angle * Mathf.Deg2Rad) * af_radius;
			f_angle							+= f_step;
		}
		
		return v;
	}
	public void SetShopIcon(bool ab_value)
	{
		b_gui							= ab_value;
	}
	
	public void SetIconPosition(bool ab_value)
	{
		b_manufacturerPosition			= ab_value;
	}
	public void Main()
	{
	}

}
