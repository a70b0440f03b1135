/*
 * Handles clicks on fixtures such as the feeder and the water blotter. Each click first refreshes
 * the shop display for this item. If a shop icon is pending, the click buys it when the collider
 * name matches. Otherwise, if the current box holds a horse, the shop is closed and no tool is in
 * hand, the feeder or blotter plays an eat or drink animation and raises that horse's relaxation
 * three seconds later. OnMouseDown returns IEnumerator, so Unity runs it as a coroutine and the
 * wait does not block the game.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
/// Inside - Item Collider
public class itemCollider : MonoBehaviour
{
	private GameObject prof;
	private profile properties;
	private GameObject go_shop;
	private shop sc_shop;
	private shop2 sc_shop2;
	
	public void Start()
	{
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		
		go_shop = GameObject.Find("Shop");
		sc_shop = (shop)go_shop.GetComponent(typeof(shop));
		sc_shop2 = (shop2)go_shop.GetComponent(typeof(shop2));
	}
	
	public IEnumerator OnMouseDown()
	{
		// Disabling this component turns off all click handling for the fixture.
		if (enabled)
		{
			if (sc_shop != null)
				sc_shop.SetIconOffset(transform.parent.name.Substring(0, transform.parent.name.Length -2));
			if (sc_shop2 != null)
				sc_shop2.SetIconOffset(transform.parent.name.Substring(0, transform.parent.name.Length -2));
			
			if (sc_shop != null)
				sc_shop.ItemRefresh(transform.parent.name.Substring(0, transform.parent.name.Length -2));
			if (sc_shop2 != null)
				sc_shop2.ItemRefresh(transform.parent.name.Substring(0, transform.parent.name.Length -2));
			
			if (properties.o_currentIcon.typeName != string.Empty)
			{
				if(transform.parent.name.StartsWith(properties.o_currentIcon.s_collider))
				{
					if (sc_shop != null)
						sc_shop.BuyItem(properties.o_currentIcon);
					if (sc_shop2 != null)
						sc_shop2.BuyItem(properties.o_currentIcon);
				}
				mouseCursor.SetCursor("DefaultCursor_icon");
				properties.o_currentIcon.Clear();
			}
			else
			{
				bool b_shop = false;
				if (sc_shop != null)
					b_shop = sc_shop.b_shop;
				if (sc_shop2 != null)
					b_shop = sc_shop2.b_shop;
				
				string[] s_boxes = profile.horsesProperties;
				// A box is treated as holding a horse only when its entry in horsesProperties
				// starts with "Horse".
				if (s_boxes[properties.boxIdx].StartsWith("Horse") && b_shop == false &&
					properties.o_currentItem.typeName == string.Empty && properties.g_horse != null)
				{
					if (transform.parent.parent.name == "Feeder")
					{
						properties.g_horse.SendMessage("SetNextAnim", "IdleEat1");
						// The box index is captured before the wait, so the relaxation goes to the
						// horse that was fed even if boxIdx changes during the three seconds.
						int i_idx = properties.boxIdx;
						yield return new WaitForSeconds(3);
						IncHorseRelax(i_idx);
					}
					if (transform.parent.parent.name == "Blotter")
					{
						properties.g_horse.SendMessage("SetNextAnim", "IdleDrink1");
						int i_idx = properties.boxIdx;
						yield return new WaitForSeconds(3);
						IncHorseRelax(i_idx);
					}
				}
			}
		}
	}
	
	public void IncHorseRelax(int ai_horseIdx)
	{
		string[] s_horse = null;
		int i_relax = 0;
		
		// Kept false while the horse entry is being rewritten and set back to true afterwards.
		profile.b_ready = false;
		s_horse = profile.horsesProperties[ai_horseIdx].Split(","[0]);
		// Field 13 of the comma-separated entry gains 1,500,000, capped at 10,000,000. For
		// example, 9,000,000 becomes 10,500,000, which is capped to 10,000,000.
		i_relax = (UnityScript.Lang.UnityBuiltins.parseInt(s_horse[13]) + 1500000);
		i_relax = i_relax <= 10000000 ? i_relax : 10000000;
		
		s_horse[13] = "" +  i_relax;
		profile.horsesProperties[ai_horseIdx] = string.Join(",", s_horse);
		profile.b_ready = true;
	}
	
} // class
