/*
 * Runs the shop overlay inside a building: a toggle at the top centre opens a ring of item icons
 * that the player can pick and buy, and in the Stable it sells new horses into the selected box.
 * LoadIcons builds Item objects from the profile's inventory records for the current building, and
 * ShowIcons filters them into the shown list. OnGUI lays that list out with IconPositions and
 * copies a clicked item into the profile's current icon, which also becomes the cursor; BuyItem
 * later charges for it and uses i_itemIdx to drop the item from the list. The class works on the
 * static profile data and on the profile component that Start looks up, so Start has to run before
 * the other methods.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[System.Serializable]
public class shop : MonoBehaviour {
    private GameObject prof;
    private profile properties;
    private GameObject go_horseSelect;
    private horseSelect sc_horseSelect;
    
    private string s_itemType;
    /// <summary>
    /// Item object registered through RegisterItem; Init shows its renderer again and forgets it
    /// when the shop opens.
    /// </summary>
    private GameObject go_horseItem;
    /// <summary>
    /// Icon slots relative to v_iconOffset, rebuilt on every OnGUI frame for the current item type.
    /// In list mode, slot 0 holds the previous button, slot 4 the next button, and slots 1 to 3 the
    /// items.
    /// </summary>
    private Vector2[] v_iconPosition;
    private Vector2 v_iconOffset;
    /// <summary>
    /// Index of the first shown item in the visible window; the paging buttons move it by one.
    /// </summary>
    private int i_iconIdx;
    /// <summary>
    /// How many item slots are drawn: 9 for the mixing ring of Anvil or Mortar, 3 for a paged list.
    /// </summary>
    private int i_maxIcon;
    
    
    /// <summary>
    /// Set through SetIconPosition; only when true does SetIconOffset move the Mortar or Anvil ring
    /// to the mouse.
    /// </summary>
    private bool b_manufacturerPosition;
    private string s_tooltip;
    /// <summary>
    /// Records whether the hover tooltip is currently shown, so SetTooltip is called only when the
    /// pointer enters or leaves the toggle.
    /// </summary>
    private bool b_tooltip;

    private GameObject go_tutorial;
    private string s_tutorialText;
    private string s_shop;
	    
    /// <summary>
    /// Sets the defaults before Start runs. s_description gets five slots because
    /// GetItemDescription writes indexes 0 to 4 for non-horse items.
    /// </summary>
    public shop() {
        o_items = new UnityScript.Lang.Array();
        o_shownItems = new UnityScript.Lang.Array();
        s_description = new string[] {
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty};
        s_itemType = string.Empty;
        b_mixing = false;
        b_gui = true;
        b_showIcon = false;
        b_tooltip = false;
        b_shop = false;
    }
    
    /// <summary>
    /// True for Anvil and Mortar, which draw all items at once as 128-pixel icons with no paging
    /// buttons.
    /// </summary>
    private bool b_mixing;
    
    /// <summary>
    /// Turns the whole OnGUI drawing on or off; SetShopIcon sets it.
    /// </summary>
    public bool b_gui;
    
    /// <summary>
    /// Shows the shop toggle; Start turns it on only in the Stable.
    /// </summary>
    private bool b_showIcon; 
    
    private Matrix4x4 tRotation;
    
    public GameObject go_manufacturer;
	
    /// <summary>
    /// Finds the profile, HorseSelect and Tutorial objects by name and caches their components;
    /// later methods use them without checking for null. It also loads the items and, in the
    /// Stable, fills the free horse boxes with the empty marker record. The tutorial text joins two
    /// dictionary entries with "*".
    /// </summary>
    public void Start() {
        this.prof = GameObject.Find("profile");
        this.properties = ((profile)(this.prof.GetComponent(typeof(profile))));
        this.go_horseSelect = GameObject.Find("HorseSelect");
        this.sc_horseSelect = ((horseSelect)(this.go_horseSelect.GetComponent(typeof(horseSelect))));
        this.go_tutorial = GameObject.Find("Tutorial");
        this.LoadIcons();
        if ((profile.currentBuilding == "Stable")) {
            this.MakeEmptyBox(true);
            this.b_showIcon = true;
        }
        this.s_tooltip = dictionary.GetWord("T_Shop", profile.language, 2);
        this.s_tutorialText = (dictionary.GetWord("M_ShopTutorial", profile.language, 2) + "*");
        this.s_tutorialText = (this.s_tutorialText + dictionary.GetWord("M_ShopTutorial", profile.language, 3));
        this.s_shop = dictionary.GetWord("M_Shop", profile.language, 2);
    }
    
    /// <summary>
    /// Open state of the shop. The toggle in OnGUI writes it, and SetShop writes it from other
    /// code.
    /// </summary>
    public bool b_shop;
    
    public GUISkin skin;
        
    /// <summary>
    /// Draws the toggle and handles its open and close changes. It then lays out and draws the
    /// icons for s_itemType, handles clicks and hovers on them, and draws the paging buttons.
    /// </summary>
    public void OnGUI() {
        if (this.b_gui) {
            Rect rct = default(Rect);
            GUI.skin = this.skin;
            GUI.depth = 2;
            if (this.b_showIcon) {
                this.b_shop = GUI.Toggle(new Rect(((Screen.width / 2) - 64), 0, 128, 128), this.b_shop, string.Empty, "toggleShop");
                // The same label is drawn twice, the yellow one 2 pixels right and down and the
                // red one over it, to give a shadow.
                GUI.Label(new Rect(((Screen.width / 2) - 98), 2, 200, 128), this.s_shop, "labelYellow40Center");
                GUI.Label(new Rect(((Screen.width / 2) - 100), 0, 200, 128), this.s_shop, "labelRed40Center");
            }
            // GUI.changed is read after the toggle is drawn, so this branch runs in the frame the
            // player opens the shop. In the Stable with a horse in the box, opening goes straight
            // to the Lamp list and focuses the lamp.
            if ((this.b_shop && GUI.changed)) {
                profile.PlayAudioClip("Money_1", this.transform.position, profile.f_soundVolume);
                this.Init();
                if (profile.b_tutorial) {
                    this.go_tutorial.SendMessage("InitTutorialPages", this.s_tutorialText);
                    mouseCursor.SetTooltip(false, string.Empty);
                    this.b_tooltip = false;
                }
                if ((profile.currentBuilding == "Stable")) {
                    mouseCursor.SetCursor("DefaultCursor_icon");
                    this.properties.o_currentItem.Clear();
                    this.properties.o_currentIcon.Clear();
                    // Centre of the icon ring for Stable lists: a quarter of the screen width and
                    // a third of the height. The Colt case below replaces it.
                    this.v_iconOffset = new Vector2((Screen.width / 4), (Screen.height / 3));
                    if (!profile.horsesProperties[this.properties.boxIdx].StartsWith("Empty")) {
                        this.ItemRefresh("Lamp");
                        GameObject.Find("Lamp").BroadcastMessage("SetFocus");
                    }
                    if ((this.properties.g_horse != null)) {
                        this.properties.g_horse.SendMessage("SetCareingAnim", 0);
                    }
                    mouseCursor.SetTooltip(false, string.Empty);
                    this.b_tooltip = false;
                }
            }
            // Closing the shop clears the cursor item and tells the manufacturer, the focused item
            // and the horse, using DontRequireReceiver where a receiver may be missing.
            if ((!this.b_shop && GUI.changed)) {
                if (profile.b_tutorial) {
                    mouseCursor.SetTooltip(false, string.Empty);
                    this.b_tooltip = false;
                }
                if ((profile.currentBuilding == "Stable")) {
                    mouseCursor.SetCursor("DefaultCursor_icon");
                    this.properties.o_currentItem.Clear();
                    this.properties.o_currentIcon.Clear();
                }
                profile.PlayAudioClip("Money_1", this.transform.position, profile.f_soundVolume);
                if ((this.go_manufacturer != null)) {
                    this.go_manufacturer.SendMessage("ShopOff", SendMessageOptions.DontRequireReceiver);
                }
                if ((this.properties.go_item != null)) {
                    this.properties.go_item.SendMessage("LostFocus", SendMessageOptions.DontRequireReceiver);
                }
                if ((this.properties.g_horse != null)) {
                    this.properties.g_horse.SendMessage("SetShop", this.b_shop);
                }
            }
            // While the tutorial is on and the shop is closed, hovering over the toggle's
            // 128-pixel square shows the shop tooltip, and leaving the square hides it again.
            if ((!this.b_shop && profile.b_tutorial)) {
                if ((new Rect(((Screen.width / 2) - 64), 0, 128, 128).Contains(Event.current.mousePosition) && !this.b_tooltip)) {
                    mouseCursor.SetTooltip(true, this.s_tooltip);
                    this.b_tooltip = true;
                }
                if ((!new Rect(((Screen.width / 2) - 64), 0, 128, 128).Contains(Event.current.mousePosition) && this.b_tooltip)) {
                    mouseCursor.SetTooltip(false, string.Empty);
                    this.b_tooltip = false;
                }
            }
            // Each item type picks a ring radius, a start angle, an end angle and a slot count.
            // For example, Feeder's (130, 270, 450, 5) puts slots every 45 degrees: prev at top
            // centre, items at upper right, right and lower right, and next at bottom centre.
            if (this.b_shop) {
                if ((this.s_itemType == "Anvil")) {
                    this.v_iconPosition = this.IconPositions(210, 135, 405, 9);
                    this.i_maxIcon = 9;
                    this.b_mixing = true;
                }
                else if ((this.s_itemType == "Mortar")) {
                    this.v_iconPosition = this.IconPositions(240, 155, 385, 9);
                    this.i_maxIcon = 9;
                    this.b_mixing = true;
                }
                else if ((this.s_itemType == "Feeder")) {
                    this.v_iconPosition = this.IconPositions(130, 270, 450, 5);
                    this.i_maxIcon = 3;
                    this.b_mixing = false;
                }
                else if ((this.s_itemType == "Blotter")) {
                    this.v_iconPosition = this.IconPositions(130, 270, 450, 5);
                    this.i_maxIcon = 3;
                    this.b_mixing = false;
                }
                else if ((this.s_itemType == "Groomer")) {
                    this.v_iconPosition = this.IconPositions(150, 290, 430, 5);
                    this.i_maxIcon = 3;
                    this.b_mixing = false;
                }
                else if ((this.s_itemType == "Heelbrush")) {
                    this.v_iconPosition = this.IconPositions(150, 290, 430, 5);
                    this.i_maxIcon = 3;
                    this.b_mixing = false;
                }
                else if ((this.s_itemType == "Sponge")) {
                    this.v_iconPosition = this.IconPositions(150, 290, 430, 5);
                    this.i_maxIcon = 3;
                    this.b_mixing = false;
                }
                else if ((this.s_itemType == "Lamp")) {
                    this.v_iconPosition = this.IconPositions(130, 270, 450, 5);
                    this.i_maxIcon = 3;
                    this.b_mixing = false;
                }
                else if ((this.s_itemType == "Bucket")) {
                    this.v_iconPosition = this.IconPositions(220, 220, 320, 5);
                    this.i_maxIcon = 3;
                    this.b_mixing = false;
                }
                else if ((this.s_itemType == "Colt")) {
                    this.v_iconPosition = this.IconPositions(350, 230, 310, 5);
                    // Colt lists are centred at the middle of the screen's bottom edge and not at
                    // the usual offset.
                    this.v_iconOffset = new Vector2((Screen.width / 2), Screen.height);
                    this.i_maxIcon = 3;
                    this.b_mixing = false;
                }
                if ((this.s_itemType != string.Empty)) {
                    if (!this.b_mixing) {
                        // The previous button is disabled on the first page, and GUI.enabled is
                        // reset afterwards so later controls stay clickable.
                        GUI.enabled = (this.i_iconIdx > 0);
                        if (GUI.Button(new Rect((this.v_iconPosition[0].x + this.v_iconOffset.x), (this.v_iconPosition[0].y + this.v_iconOffset.y), 64, 64), string.Empty, "buttonPrev")) {
                            this.i_iconIdx = (this.i_iconIdx - 1);
                        }
                        GUI.enabled = true;
                    }
                    for (int i = 0; (i < this.i_maxIcon); i = (i + 1)) {
                        // Slots past the end of the shown list are skipped, so a short list leaves
                        // empty places.
                        if ((this.o_shownItems.length > (i + this.i_iconIdx))) {
                            if (this.b_mixing) {
                                rct = new Rect((this.v_iconPosition[i].x + this.v_iconOffset.x), (this.v_iconPosition[i].y + this.v_iconOffset.y), 128, 128);
                            }
                            else {
                                // In list mode item i goes to slot i+1, because slot 0 is used by
                                // the previous button.
                                rct = new Rect((this.v_iconPosition[(i + 1)].x + this.v_iconOffset.x), (this.v_iconPosition[(i + 1)].y + this.v_iconOffset.y), 64, 64);
                            }
                            Texture icon = null;
                            if (!rct.Contains(Event.current.mousePosition)) {
                                icon = ((Texture)RuntimeServices.GetProperty(this.o_shownItems[(i + this.i_iconIdx)], "t_texture"));
                            }
                            else {
                                icon = ((Texture)RuntimeServices.GetProperty(this.o_shownItems[(i + this.i_iconIdx)], "t_textureGlow"));
                            }
                            // Items without a glow texture keep their normal icon on hover.
                            if ((icon == null)) {
                                icon = ((Texture)RuntimeServices.GetProperty(this.o_shownItems[(i + this.i_iconIdx)], "t_texture"));
                            }
                            if (GUI.Button(rct, icon, "buttonEmpty")) {
                                // b_active is false when the item costs more than the current
                                // money, and a click then only shows the not-enough-money notice.
                                // Clicking the icon that is already selected (same typeName) drops
                                // the selection. Any other click selects the item as the cursor
                                // and stores its list index in i_itemIdx for BuyItem.
                                if (((bool)RuntimeServices.GetProperty(this.o_shownItems[(i + this.i_iconIdx)], "b_active"))) {
                                    if ((this.properties.o_currentIcon.typeName == ((string)RuntimeServices.GetProperty(this.o_shownItems[(i + this.i_iconIdx)], "typeName")))) {
                                        mouseCursor.SetCursor("DefaultCursor_icon");
                                        this.properties.o_currentIcon.Clear();
                                        this.i_itemIdx = 0;
                                    }
                                    else {
                                        mouseCursor.SetCursor(((Texture)RuntimeServices.GetProperty(this.o_shownItems[(i + this.i_iconIdx)], "t_texture")));
                                        this.properties.o_currentIcon.SetProperties(((Item)this.o_shownItems[(i + this.i_iconIdx)]).GetProperties());
                                        this.properties.o_currentItem.Clear();
                                        this.i_itemIdx = (i + this.i_iconIdx);
                                    }
                                }
                                else {
                                    this.go_tutorial.SendMessage("InitAttention", ((dictionary.GetWord("M_Attention", profile.language, 2) + ";") + dictionary.GetWord("M_NotEnoughMoney", profile.language, 3)));
                                }
                            }
                            // In the Stable, hovering an icon shows its details. Horses use the
                            // horse info window with the icon, and other items use the stat
                            // window.
                            if (((profile.currentBuilding == "Stable") && rct.Contains(Event.current.mousePosition))) {
                                this.GetItemDescription(((Item)this.o_shownItems[(i + this.i_iconIdx)]));
                                if ((((string)RuntimeServices.GetProperty(this.o_shownItems[(i + this.i_iconIdx)], "type")) == "Colt")) {
                                    guiGlobal.InfoWindowHorse2(new Rect(((Screen.width / 2) - 183), 150, 366, 230), this.s_description, ((Texture)RuntimeServices.GetProperty(this.o_shownItems[(i + this.i_iconIdx)], "t_texture")));
                                }
                                else {
                                    guiGlobal.InfoWindow3(new Rect((Screen.width * 0.53f), (Screen.height * 0.17f), 366, 200), this.s_description);
                                }
                            }
                        }
                    }
                    if (!this.b_mixing) {
                        // Next stays enabled while more than three items lie from i_iconIdx on.
                        // With 5 shown items, the index can go 0, 1 and 2.
                        GUI.enabled = (this.i_iconIdx < (this.o_shownItems.length - 3));
                        if (GUI.Button(new Rect((this.v_iconPosition[4].x + this.v_iconOffset.x), (this.v_iconPosition[4].y + this.v_iconOffset.y), 64, 64), string.Empty, "buttonNext")) {
                            this.i_iconIdx = (this.i_iconIdx + 1);
                        }
                        GUI.enabled = true;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Text for the info window: title, level, price, and two blocks of stats. For horses only the
    /// first four entries are written.
    /// </summary>
    private string[] s_description;
    
    /// <summary>
    /// Takes the empty-box marker records out of the horse list when the component is disabled.
    /// </summary>
    public void OnDisable() {
        this.MakeEmptyBox(false);
    }
    
    private int i_level;
    
    private int i_strength;
    
    private int i_speed;
    
    private int i_stamina;
    
    private int i_dexterity;
    
    private int i_reflex;
    
    private int i_intelligence;
    
    /// <summary>
    /// Fills s_description from the item's fields with dictionary labels. Regeneration values are
    /// shown as a percentage, regeneration/1000 + 100, so 5000 shows as 105%.
    /// </summary>
    public void GetItemDescription(Item ao_item) {
        if ((ao_item.type == "Colt")) {
            this.s_description[0] = dictionary.GetWord("M_Info", profile.language, 2);
            this.s_description[1] = (dictionary.GetWord("M_Level", profile.language, 2) + (": " + ao_item.level));
            this.s_description[2] = (dictionary.GetWord("M_Price", profile.language, 2) + (": " + ao_item.gold));
            this.s_description[3] = (dictionary.GetWord(ao_item.superHorseType, profile.language, 3) + "\n");
        }
        else {
            this.s_description[0] = dictionary.GetWord("M_Info", profile.language, 2);
            this.s_description[1] = (dictionary.GetWord("M_Level", profile.language, 2) + (": " + ao_item.level));
            this.s_description[2] = (dictionary.GetWord("M_Price", profile.language, 2) + (": " + ao_item.gold));
            this.s_description[3] = (dictionary.GetWord("M_Strength", profile.language, 2) + (": " + ao_item.strength) + "\n");
            this.s_description[3] = (this.s_description[3] + (dictionary.GetWord("M_Speed", profile.language, 2) + (": " + ao_item.speed) + "\n"));
            this.s_description[3] = (this.s_description[3] + (dictionary.GetWord("M_Stamina", profile.language, 2) + (": " + ao_item.stamina) + "\n"));
            this.s_description[3] = (this.s_description[3] + (dictionary.GetWord("M_Relax", profile.language, 2) + (": " + ((ao_item.relaxRegeneration / 1000) + 100)) + "%"));
            this.s_description[4] = (dictionary.GetWord("M_Dexterity", profile.language, 2) + (": " + ao_item.dexterity) + "\n");
            this.s_description[4] = (this.s_description[4] + (dictionary.GetWord("M_Reflex", profile.language, 2) + (": " + ao_item.reflex) + "\n"));
            this.s_description[4] = (this.s_description[4] + (dictionary.GetWord("M_Intelligence", profile.language, 2) + (": " + ao_item.intelligence) + "\n"));
            this.s_description[4] = (this.s_description[4] + (dictionary.GetWord("M_Mood", profile.language, 2) + (": " + ((ao_item.moodRegeneration / 1000) + 100)) + "%"));
        }
    }
    
    /// <summary>
    /// Reloads the items from the inventory and, after the delay in Refresh, shows again the list
    /// type used last.
    /// </summary>
    public void RefreshFromTimedItem() {
        this.LoadIcons();
        this.StartCoroutine(this.Refresh(this.i_showType));
    }
    
    /// <summary>
    /// Stores the list type for later refreshes, waits half a second, then rebuilds the shown list
    /// and the affordability flags.
    /// </summary>
    public IEnumerator Refresh(int ai_type) {
        this.i_showType = ai_type;
        yield return new WaitForSeconds(0.5f);
        this.ShowIcons(ai_type);
        this.SetIconActiveFlag();
    }
    
    /// <summary>
    /// Moves the ring centre to the mouse. Mouse y is flipped because Input counts from the bottom
    /// of the screen and GUI counts from the top. Mortar and Anvil move only when
    /// b_manufacturerPosition is set, and then sit 100 left and 200 up from the pointer. Otherwise
    /// they keep the old offset.
    /// </summary>
    public void SetIconOffset(string as_itemType) {
        Vector2 vec = default(Vector2);
        vec = new Vector2(Input.mousePosition.x, (Screen.height - Input.mousePosition.y));
        if ((as_itemType == "Mortar") || (as_itemType == "Anvil")) {
            if (this.b_manufacturerPosition) {
                this.v_iconOffset = new Vector2((vec.x - 100), (vec.y - 200));
            }
        }
        else {
            this.v_iconOffset = vec;
        }
    }
    
    /// <summary>
    /// Rebuilds the item list and shows the first page. The item type changes only while the shop
    /// is open, so a closed shop keeps its type.
    /// </summary>
    public void ItemRefresh(string as_itemType) {
        this.LoadIcons();
        if (this.b_shop) {
            this.s_itemType = as_itemType;
        }
        this.i_iconIdx = 0;
        this.ShowIcons(this.i_showType);
        this.SetIconActiveFlag();
    }
    
    /// <summary>
    /// Every inventory item for the current building, rebuilt by LoadIcons.
    /// </summary>
    private UnityScript.Lang.Array o_items;
    
    /// <summary>
    /// With true, and only when there are more boxes than horses, clears the old markers and writes
    /// the marker record into the first empty slots from 1 to 12. The count written is boxes minus
    /// horses: for 4 boxes and 2 horses, two markers go in. With false it only clears the markers.
    /// Slot 0 is never touched.
    /// </summary>
    public void MakeEmptyBox(bool ab_make) {
        int i;
        int j = 0;
        if ((ab_make && (this.properties.i_boxNumber > this.properties.horseNumber))) {
            for (int box = 1; (box <= 12); box = (box + 1)) {
                if ((profile.horsesProperties[box] == "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,")) {
                    profile.horsesProperties[box] = string.Empty;
                }
            }
            i = (this.properties.i_boxNumber - this.properties.horseNumber);
            while (((i > 0) && (j <= 12))) {
                j = (j + 1);
                if ((profile.horsesProperties[j] == string.Empty)) {
                    profile.horsesProperties[j] = "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,";
                    i = (i - 1);
                }
            }
        }
        if (!ab_make) {
            for (int box = 1; (box <= 12); box = (box + 1)) {
                if ((profile.horsesProperties[box] == "Empty,,,,Stable,,,,,,,,,,,,,,,,,,,")) {
                    profile.horsesProperties[box] = string.Empty;
                }
            }
        }
    }
    
    /// <summary>
    /// The subset of o_items on display. The objects are shared with o_items, so SetIconActiveFlag
    /// updates both lists.
    /// </summary>
    private UnityScript.Lang.Array o_shownItems;
    
    /// <summary>
    /// List type kept for Refresh and ItemRefresh: 0 for horses, 1 or 2 for items of the current
    /// type.
    /// </summary>
    private int i_showType;
    
    /// <summary>
    /// List index of the selected icon; BuyItem removes that entry after a horse or an ingredient
    /// is bought.
    /// </summary>
    private int i_itemIdx;
    
    /// <summary>
    /// Splits each inventory record on commas and keeps those whose fifth field names the current
    /// building. It loads the _off and _on icon textures and marks whether the item is affordable.
    /// The part of the eighth field before the first ";" becomes s_collider.
    /// </summary>
    public void LoadIcons() {
        string[] values = null;
        Item item = null;
        string[] colliderProperty = null;
        this.o_items.Clear();
        string[] inventory = this.properties.s_itemInventory;
        for (int n = 0; (n < inventory.Length); n = (n + 1)) {
            values = inventory[n].Split(","[0]);
            if ((values[4] == profile.currentBuilding)) {
                item = new Item();
                item.SetProperties(inventory[n]);
                item.t_texture = ((Texture)Resources.Load(("Icons/" + item.icon + "_off")));
                item.t_textureGlow = ((Texture)Resources.Load(("Icons/" + item.icon + "_on")));
                item.b_active = (profile.money >= item.gold);
                colliderProperty = values[7].Split(";"[0]);
                item.s_collider = colliderProperty[0];
                this.o_items.Add(item);
            }
        }
    }
    
    /// <summary>
    /// Maps the item type to the category that typeName prefixes must match: Anvil to Metal, Mortar
    /// to Herb, FeederGranary to Hay, anything else to itself. Types 1 and 2 use the same filter.
    /// </summary>
    public void ShowIcons(int ai_type) {
        System.Collections.ArrayList o_itemTypes = new System.Collections.ArrayList();
        if ((this.s_itemType == "Anvil")) {
            o_itemTypes.Add("Metal");
        }
        else if ((this.s_itemType == "Mortar")) {
            o_itemTypes.Add("Herb");
        }
        else if ((this.s_itemType == "Drug")) {
            o_itemTypes.Add("Drug");
        }
        else if ((this.s_itemType == "FeederGranary")) {
            o_itemTypes.Add("Hay");
        }
        else {
            o_itemTypes.Add(this.s_itemType);
        }
        this.o_shownItems.Clear();
        // Type 0 lists level-1 horses, plus level-2 horses when stableLevel is 5. In an open shop
        // the item type is set to Colt so the horse layout is used.
        if ((ai_type == 0)) {
            if (this.b_shop) {
                this.s_itemType = "Colt";
            }
            foreach (Item item in this.o_items) {
                if ((((item.type == "Colt") 
                            && (item.level == 1)) 
                            || ((item.type == "Colt") 
                            && (item.level == 2) 
                            && (this.properties.stableLevel == 5)))) {
                    this.o_shownItems.Add(item);
                }
            }
        }
        if ((ai_type == 1)) {
            foreach (Item item in this.o_items) {
                // Keeps non-horse items that the horse in the current box doesn't already have. It
                // checks the whole record string for the typeName, and the typeName with its last
                // two characters cut must be in the category list. For example "Herb03" becomes
                // "Herb" and matches Mortar.
                if ((!(item.type == "Colt") 
                            && (!profile.horsesProperties[this.properties.boxIdx].Contains(item.typeName) 
                            && o_itemTypes.Contains(item.typeName.Substring(0, (item.typeName.Length - 2)))))) {
                    this.o_shownItems.Add(item);
                }
            }
        }
        if ((ai_type == 2)) {
            foreach (Item item in this.o_items) {
                if ((!(item.type == "Colt") 
                            && (!profile.horsesProperties[this.properties.boxIdx].Contains(item.typeName) 
                            && o_itemTypes.Contains(item.typeName.Substring(0, (item.typeName.Length - 2)))))) {
                    this.o_shownItems.Add(item);
                }
            }
        }
        this.SetIconActiveFlag();
    }
    
    /// <summary>
    /// Handles three cases. A horse is charged only if BuyHorse placed it. A normal item with
    /// counter 0 that isn't an Herb or Metal ingredient is charged only if the profile accepted it.
    /// Every other item is charged at once and sent to the manufacturer, so go_manufacturer must be
    /// set for those. Horse and ingredient purchases depend on i_itemIdx, which a click in OnGUI
    /// sets.
    /// </summary>
    public bool BuyItem(Item ao_item) {
        bool isAdded = false;
        if ((ao_item.type == "Colt")) {
            string s_colt = ao_item.typeName; // BuyHorse renames the item after the new horse
            isAdded = this.BuyHorse(ao_item);
            if (isAdded) {
                profile.ModifyMoney((ao_item.gold * -1));
                this.properties.RemoveInventoryItem(s_colt);
                this.sc_horseSelect.GetActualHorse();
                this.o_shownItems.RemoveAt(this.i_itemIdx);
                this.SetShop(false);
                AudioSource.PlayClipAtPoint(((AudioClip)Resources.Load("Sound/FXGUI/Good_1")), this.transform.position);
            }
            // Runs whether or not the horse was bought, so the free boxes get their markers again.
            if (((this.properties.i_boxNumber > this.properties.horseNumber) && (profile.currentBuilding == "Stable"))) {
                this.MakeEmptyBox(true);
            }
        }
        else if (((ao_item.counter == 0) 
                    && (!ao_item.typeName.StartsWith("Herb") 
                    && !ao_item.typeName.StartsWith("Metal")))) {
            isAdded = this.properties.AddItem(ao_item);
            if (isAdded) {
                // A price of -1 means the item costs nothing. Drug01 and Mood items stay in the
                // inventory, so they can be bought again.
                if ((ao_item.gold != -1)) {
                    profile.ModifyMoney((ao_item.gold * -1));
                    if (((ao_item.typeName != "Drug01") 
                                && !ao_item.typeName.StartsWith("Mood"))) {
                        this.properties.RemoveInventoryItem(ao_item.typeName);
                        this.ItemRefresh(this.s_itemType); // a drug is bought at the feeder, whose list is shown by then
                    }
                }
                else if ((this.go_manufacturer != null)) { // the Stable's medicine has no manufacturer
                    this.go_manufacturer.SendMessage("Init");
                }
                // After a drug is given, the horse plays an eating or drinking animation that
                // depends on where the drug is applied.
                if (ao_item.typeName.StartsWith("Drug")) {
                    if ((ao_item.s_collider == "Feeder")) {
                        this.properties.g_horse.SendMessage("SetNextAnim", "IdleEat1");
                    }
                    if ((ao_item.s_collider == "Blotter")) {
                        this.properties.g_horse.SendMessage("SetNextAnim", "IdleDrink1");
                    }
                }
                mouseCursor.SetCursor("DefaultCursor_icon");
                this.properties.o_currentIcon.Clear();
            }
            // Runs whether or not AddItem succeeded, so the horse's item display is refreshed
            // either way.
            this.sc_horseSelect.ShowHorseItems();
        }
        else {
            profile.ModifyMoney((ao_item.gold * -1));
            this.properties.RemoveInventoryItem(ao_item.typeName);
            this.o_shownItems.RemoveAt(this.i_itemIdx);
            this.go_manufacturer.SendMessage("AddComponent", ao_item.typeName);
            mouseCursor.SetCursor("DefaultCursor_icon");
            this.properties.o_currentIcon.Clear();
            AudioSource.PlayClipAtPoint(((AudioClip)Resources.Load("Sound/FXGUI/Good_1")), this.transform.position);
            this.SetIconActiveFlag();
            isAdded = true;
        }
        return isAdded;
    }
    
    /// <summary>
    /// Works only when the price does not exceed the money. It picks a horse name from 30
    /// dictionary entries, padded to two digits (7 gives "07", 23 gives "023" cut to "23"), and
    /// draws again until the name is not taken. Mood becomes 70 to 90 times 100000, the material
    /// suffix is 1 to 5, and the new record goes into the selected box.
    /// </summary>
    public bool BuyHorse(Item ao_horse) {
        bool isAdded = false;
        int number;
        string s_number = null;
        string s_name = null;
        if (!(ao_horse.gold > profile.money)) {
            number = Random.Range(0, 30);
            s_number = ("0" + number);
            s_number = s_number.Substring((s_number.Length - 2), 2);
            s_name = dictionary.GetWord(("HorseName" + s_number), profile.language, 2);
            while (this.properties.GetSameHorseName(s_name)) {
                number = Random.Range(0, 30);
                s_number = ("0" + number);
                s_number = s_number.Substring((s_number.Length - 2), 2);
                s_name = dictionary.GetWord(("HorseName" + s_number), profile.language, 2);
            }
            ao_horse.typeName = s_name;
            ao_horse.items = (ao_horse.tempData + ";Blotter00;Feeder00;Bucket00;Lamp00;Sponge00;Groomer00;Heelbrush00;Manecomb00;Maneknife00;Henna00");
            ao_horse.mood = (Random.Range(70, 91) * 100000);
            ao_horse.tempData = string.Empty;
            ao_horse.icon = string.Empty;
            ao_horse.material = ("Superhorse00Diff0" + Random.Range(1, 6));
            profile.horsesProperties[this.properties.boxIdx] = ao_horse.GetProperties();
            this.properties.horseNumber = (this.properties.horseNumber + 1);
            isAdded = true;
            this.go_horseSelect.SendMessage("ShowEmptyBoxCollider", this.properties.boxIdx);
        }
        return isAdded;
    }
    
    /// <summary>
    /// Updates affordability for all loaded items against the current money; shown items share
    /// these objects.
    /// </summary>
    public void SetIconActiveFlag() {
        foreach (Item item in this.o_items) {
            item.b_active = (profile.money >= item.gold);
        }
    }
    
    /// <summary>
    /// Sets the open state from outside without the toggle, then runs the open or close setup in
    /// Init.
    /// </summary>
    public void SetShop(bool ab_value) {
        this.b_shop = ab_value;
        this.Init();
    }
    
    public void RegisterItem(GameObject ago_item) {
        this.go_horseItem = ago_item;
    }
    
    /// <summary>
    /// Clears the item type and tells the horse the shop state. On opening it picks the first list
    /// for the building: horses in an empty Stable box, Mortar in the Granary, Anvil at the
    /// Blacksmith. A Granary with fewer than 3 ingredients shows a notice and closes again through
    /// SetShop(false). Closing resets the cursor and both selections.
    /// </summary>
    public void Init() {
        this.s_itemType = string.Empty;
        if ((this.properties.g_horse != null)) {
            this.properties.g_horse.SendMessage("SetShop", this.b_shop);
        }
        if (this.b_shop) {
            if ((this.go_manufacturer != null)) {
                this.go_manufacturer.SendMessage("Init", SendMessageOptions.DontRequireReceiver);
            }
            if ((this.go_horseItem != null)) {
                mouseCursor.SetCursor("DefaultCursor_icon");
                this.go_horseItem.renderer.enabled = true;
                this.go_horseItem = null;
            }
            if ((profile.currentBuilding == "Stable") && (this.properties.g_horse == null)) {
                this.ItemRefresh("Colt");
            }
            if ((profile.currentBuilding == "Granary")) {
                this.ItemRefresh("Mortar");
                if ((this.o_shownItems.length < 3)) {
                    this.go_tutorial.SendMessage("InitAttention", (dictionary.GetWord("M_Attention", profile.language, 2) + ";") + dictionary.GetWord("M_NotEnoughIngredients", profile.language, 3));
                    this.SetShop(false);
                    if ((this.go_manufacturer != null)) {
                        this.go_manufacturer.SendMessage("ShopOff", SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            if ((profile.currentBuilding == "Blacksmith")) {
                this.ItemRefresh("Anvil");
            }
        }
        if (!this.b_shop) {
            mouseCursor.SetCursor("DefaultCursor_icon");
            this.properties.o_currentIcon.Clear();
            this.properties.o_currentItem.Clear();
        }
    }
    /// <summary>
    /// Spreads the slot count evenly from the start angle to the end angle, both included, on a
    /// circle of the given radius. The step is (to - from)/(count - 1). For the Anvil's 9 slots
    /// from 135 to 405 degrees that is 33.75 degrees, with positive y pointing down the screen.
    /// </summary>
    public Vector2[] IconPositions(float af_radius, float af_fromAngle, float af_toAngle, object ai_piece) {
        float angle = 0;
        float angleSum = 0;
        Vector2[] vec = null;
        int piece = System.Convert.ToInt32(ai_piece);
        vec = new Vector2[piece];
        angle = af_fromAngle;
        angleSum = ((af_toAngle - af_fromAngle) / (piece - 1));
        for (int i = 0; (i < piece); i = (i + 1)) {
            vec[i].x = (Mathf.Cos((angle * Mathf.Deg2Rad)) * af_radius);
            vec[i].y = (Mathf.Sin((angle * Mathf.Deg2Rad)) * af_radius);
            angle = (angle + angleSum);
        }
        return vec;
    }
    
    /// <summary>
    /// Hides or shows all of this component's GUI.
    /// </summary>
    public void SetShopIcon(bool ab_value) {
        this.b_gui = ab_value;
    }
    
    /// <summary>
    /// Switches whether the Mortar and Anvil ring follows the mouse in SetIconOffset.
    /// </summary>
    public void SetIconPosition(bool ab_value) {
        this.b_manufacturerPosition = ab_value;
    }
    
    public void Main() {
    }
}
