/*
 * Shows a hover info window for an item. On start it loads the item's material and picks a screen
 * position for the window based on the current building. On mouse enter it fills five localized
 * text lines from the profile's item property fields, and OnGUI draws them while b_showInfo is
 * set. A selection marker is shown and hidden along with the window unless SetSelect turned it
 * off. SetItem replaces the item name used for the lookup.
 */
using UnityEngine;

public class itemInfo : MonoBehaviour 
{
	GameObject prof;
	profile properties;
	
	bool b_showInfo=false;
	/// <summary>
	/// The five lines passed to the info window: a title, the level, the price, and two blocks of
	/// four stats each.
	/// </summary>
	string[] s_description = new string[] {string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
	string s_item = string.Empty;
	GameObject go_select;
	float f_infoX;
	float f_infoY;
	bool b_select=true;
	
	// Use this for initialization
	void Start () 
	{
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));

		

		// For these names, and any name ending in FootBone2, no material is loaded and s_item
		// stays empty. Hover then shows nothing unless SetItem or the Blacksmith shoe lookup
		// supplies a name.
		if(this.name!="Mortar" && !this.name.EndsWith("FootBone2") && this.name!="Anvil" && this.name!="Medicin" && 
		   this.name!="HorseShoe")
		{
			string s_material = properties.GetItemProperty(transform.parent.name,"material");

			renderer.material = Resources.Load("Items/Materials/"+s_material) as Material;
			s_item = transform.parent.name;
		}
		
		// The window position is a fraction of the screen size. In any building other than these
		// three, both fractions stay 0 and the window sits at the top-left corner.
		if(profile.currentBuilding=="Stable")
		{
			f_infoX = 0.53f;
			f_infoY = 0.17f;
			Transform tr_select = transform.parent.parent.Find("ItemSelect");
			if(tr_select!=null)
			{
				go_select = tr_select.gameObject;
				go_select.SetActiveRecursively(false);
			}
		}
		if(profile.currentBuilding=="Granary")
		{
			f_infoX = 0.04f;
			f_infoY=0.25f;
		}
		if(profile.currentBuilding=="Blacksmith")
		{
			f_infoX = 0.53f;
			f_infoY=0.15f;
		}


		
	}
	
	public void OnGUI()
	{
		if(b_showInfo)guiGlobal.InfoWindow3( new Rect(Screen.width*f_infoX,Screen.height*f_infoY,366,200), s_description );
	}
	
	public void OnMouseEnter() 
	{	
		if(this.name.EndsWith("FootBone2") && profile.currentBuilding=="Blacksmith")
		{
			// The horse record for the current box is a comma-separated string. Field 7 is passed
			// to GetHorseItemName to get the shoe item.
			string[] s_shoe = (string[])profile.horsesProperties[properties.boxIdx].Split(new char[] {","[0]});
			s_item = properties.GetHorseItemName(s_shoe[7],"Shoe");
		}
		
		if(s_item!=string.Empty)
		{
			string[] s_ItemProperties =  properties.GetItemProperties(s_item);
			// Shoe and drug items have their price forced to "0", so the price line is blanked
			// below.
			if(s_ItemProperties[2].StartsWith("Shoe"))s_ItemProperties[5] = "0";
			if(s_ItemProperties[2].StartsWith("Drug"))s_ItemProperties[5] = "0";
			s_description[0] = dictionary.GetWord("M_Info",profile.language,2);
			s_description[1] = dictionary.GetWord("M_Level",profile.language,2) +": "+ s_ItemProperties[11];
			if(s_ItemProperties[5] != "0") s_description[2] = dictionary.GetWord("M_Price",profile.language,2) +": "+ s_ItemProperties[5];
			else s_description[2] = string.Empty;
			// Relax and mood are integers scaled by 1000 and shown as an offset from 100%. For
			// example, 25000 gives 25 + 100 = 125%, and -30000 gives 70%.
			s_description[3] =
				
				dictionary.GetWord("M_Strength",profile.language,2) + ": "+ s_ItemProperties[15]
				+ "\n" +
				dictionary.GetWord("M_Speed",profile.language,2) + ": "+ s_ItemProperties[16]
				+ "\n" +
				dictionary.GetWord("M_Stamina",profile.language,2) + ": "+ s_ItemProperties[17]
				+ "\n" +
				dictionary.GetWord("M_Relax",profile.language,2) + ": "+ (int.Parse(s_ItemProperties[12])/1000 + 100) + "%";
			s_description[4] =
				dictionary.GetWord("M_Dexterity",profile.language,2) + ": "+ s_ItemProperties[18]
				+ "\n" +
				dictionary.GetWord("M_Reflex",profile.language,2) + ": "+ s_ItemProperties[19]
				+ "\n" +
				dictionary.GetWord("M_Intelligence",profile.language,2) + ": "+ s_ItemProperties[22]
				+ "\n" +
				dictionary.GetWord("M_Mood",profile.language,2) + ": "+ (int.Parse(s_ItemProperties[23])/1000 + 100) + "%";
				
			b_showInfo = true;
		}
		// go_select is only looked up in the Stable, so elsewhere this does nothing.
		if(go_select!=null && b_select) go_select.SetActiveRecursively(true);
	}
	
	public void OnMouseExit() 
	{
		b_showInfo = false;
		if(go_select!=null && b_select) go_select.SetActiveRecursively(false);
	}
	public void SetItem(string as_itemName)
	{
		s_item = as_itemName;

	}
	public void SetSelect(bool ab_value) { b_select = ab_value;}
}
