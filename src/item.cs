/*
 * Turns a care tool or shop item in an inside scene into a clickable object. Start looks up the
 * item's properties in the profile by its parent object's name and keeps them in o_item. A click
 * with a shop icon pending buys the icon if this item's parent name starts with the icon's
 * collider name. Otherwise, outside shop mode, the click toggles this item as the tool in hand:
 * picking it up hides its renderer, sets the cursor and the horse's care animation, and clicking
 * it again puts it back. Every click is finally reported to the shop.
 */
using UnityEngine;

[System.Serializable]
/// Inside - Item
public class item : MonoBehaviour
{
	private GameObject prof;
	private profile properties;
	private GameObject go_shop;
	private shop sc_shop;
	private shop2 sc_shop2;
	private Item o_item = new Item();
	private string[] s_properties;
	
	public void Start()
	{
		string s_items = null;
		string[] as_items = null;
		
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		
		go_shop = GameObject.Find("Shop");
		sc_shop = (shop)go_shop.GetComponent(typeof(shop));
		if (sc_shop == null)
			sc_shop2 = (shop2)go_shop.GetComponent(typeof(shop2));
		
		s_items = properties.GetItemProperty(transform.parent.name, "items");
		// The "items" property is split on ';', and its third field is the collider name.
		as_items = s_items.Split(";"[0]);
		
		s_properties = properties.GetItemProperties(transform.parent.name);
		o_item.SetProperties(s_properties);
		o_item.s_collider = as_items[2];
	}
	
	public void OnMouseDown()
	{
		bool b_multiSelect = false;
		
		if (properties.o_currentIcon.typeName != string.Empty)
		{
			if(transform.parent.name.StartsWith(properties.o_currentIcon.s_collider))
			{
				if (sc_shop != null)
					sc_shop.BuyItem(properties.o_currentIcon);
				if (sc_shop2 != null)
					sc_shop2.BuyItem(properties.o_currentIcon);
				
				// Marks a purchase click so the same click does not also pick up the tool.
				b_multiSelect = true;
			}
			
			mouseCursor.SetCursor("DefaultCursor_icon");
			properties.o_currentIcon.Clear();
		}
		
		bool b_shop = false;
		if (sc_shop != null)
			b_shop = sc_shop.b_shop;
		if (sc_shop2 != null)
			b_shop = sc_shop2.b_shop;
		
		if (b_multiSelect == false && b_shop == false)
		{
			// Items are matched by typeName; a match means the held tool is being put down.
			if (properties.o_currentItem.typeName == o_item.typeName)
			{
				mouseCursor.SetCursor("DefaultCursor_icon");
				
				properties.o_currentItem.Clear();
				properties.s_currentItemName = string.Empty;
				
				renderer.enabled = true;
				
				if (properties.g_horse != null)
					properties.g_horse.SendMessage("SetCareingAnim", 0);
			}
			else
			{
				// The previous tool is looked up by its typeName as an object name, and its child
				// renderers are shown again, so only one tool appears picked up.
				GameObject go_tool = GameObject.Find(properties.o_currentItem.typeName);
				if (go_tool != null)
				{
					foreach (Transform tr_child in go_tool.transform)
					{
						tr_child.renderer.enabled = true;
					}
				}
				
				string s_items = properties.GetItemProperty(transform.parent.name, "items");
				string[] as_items = s_items.Split(";"[0]);
				
				properties.o_currentItem.SetProperties(s_properties);
				properties.o_currentItem.s_collider = as_items[2];
				// Drops the last two characters of the parent name; for example, "Sponge01"
				// becomes "Sponge". The shop calls below use the same key.
				properties.s_currentItemName = transform.parent.name.Substring(0, transform.parent.name.Length -2);
				
				renderer.enabled = false;
				mouseCursor.SetCursor(properties.o_currentItem.icon + "_c");
				
				if (properties.g_horse != null)
				{
					// The care animation is chosen by the grandparent's name: Sponge 1, Groomer 2,
					// Heelbrush 3. Putting the tool down sends 0.
					if (transform.parent.parent.name == "Sponge")
						properties.g_horse.SendMessage("SetCareingAnim", 1);
					if (transform.parent.parent.name == "Groomer")
						properties.g_horse.SendMessage("SetCareingAnim", 2);
					if (transform.parent.parent.name == "Heelbrush")
						properties.g_horse.SendMessage("SetCareingAnim", 3);
				}
			}
		}
		
		// Sent on every click, whichever branch ran above.
		go_shop.SendMessage("RegisterItem", gameObject);
		
		if (sc_shop != null)
			sc_shop.SetIconOffset(transform.parent.name.Substring(0, transform.parent.name.Length -2));
		
		if (sc_shop != null)
			sc_shop.ItemRefresh(transform.parent.name.Substring(0, transform.parent.name.Length -2));
		
		if (sc_shop2 != null)
			sc_shop2.SetIconOffset(transform.parent.name.Substring(0, transform.parent.name.Length -2));
		
		if (sc_shop2 != null)
			sc_shop2.ItemRefresh(transform.parent.name.Substring(0, transform.parent.name.Length -2));
	}
	
} // class
