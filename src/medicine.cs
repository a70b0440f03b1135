/*
 * Lets a world object hand out a prepared medicine as a carried item. MedicineReady looks up the
 * item's properties, loads its "_c" icon, sets gold to -1, enables the selection circle and starts
 * the particles. While the medicine is ready, each click toggles pickup. Picking up makes the icon
 * the cursor, copies the item into profile's current icon and clears the current item; clicking
 * again puts it back. ItemFocusChanged and PutDownItem cancel a pickup, and BuyItem clears the
 * medicine and sends SetItem with an empty string. A click while nothing is ready only resets the
 * cursor and clears both profile slots.
 */
using UnityEngine;

[System.Serializable]
public class medicine : MonoBehaviour {

	private GameObject prof;
	private profile properties;
	
	private bool b_ready = false;
	private bool b_pickUp = false;
	
	private Item o_item = new Item();
	
	private itemSelectCircle sc_itemSelectCircle;	
	
	public GameObject go_particle;
	
	public void Start()
	{
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		
		sc_itemSelectCircle = (itemSelectCircle)gameObject.GetComponent(typeof(itemSelectCircle));
	}
	
	public void OnMouseDown()
	{
		if (b_ready)
		{
			b_pickUp = !b_pickUp;
		
			if (b_pickUp)
			{
				SetParticle(false);
				
				mouseCursor.SetCursor(o_item.t_texture);
				
				properties.o_currentIcon.SetProperties(o_item.GetProperties());
				// Only the icon holds the medicine while it is carried, so the current item is
				// emptied.
				properties.o_currentItem.Clear();
			}
			else
			{
				SetParticle(true);
				mouseCursor.SetCursor("DefaultCursor_icon");
				properties.o_currentIcon.Clear();
			}
		}
		else
		{
			mouseCursor.SetCursor("DefaultCursor_icon");
			properties.o_currentIcon.Clear();
			properties.o_currentItem.Clear();
		}
	}
	
	public void ItemFocusChanged()
	{
		// Losing focus drops any pickup, and particles return only if a medicine is still waiting.
		b_pickUp = false;
		if (b_ready)
			SetParticle(true);
	}
	
	public void MedicineReady(string as_medicine)
	{
		b_ready = true;
		sc_itemSelectCircle.enabled = true;
		
		o_item.SetProperties(properties.GetItemProperties(as_medicine)); 
		// The icon path is built from the item's icon name plus "_c" under Resources/Icons.
		o_item.t_texture = (Texture)Resources.Load("Icons/" + o_item.icon + "_c");
		o_item.gold = -1;
		SetParticle(true);
	}
	
	public void BuyItem()
	{
		b_ready = false;
		sc_itemSelectCircle.enabled = false;
		
		// Other components on this object receive SetItem with an empty string; the call does not
		// fail if none listens.
		gameObject.SendMessage("SetItem", string.Empty, SendMessageOptions.DontRequireReceiver);
		
		o_item.Clear();
	}
	
	public void SetParticle(bool ab_value)
	{
		if (ab_value)
			go_particle.particleEmitter.emit = true;
		else
			go_particle.particleEmitter.emit = false;
	}
	
	public void PutDownItem()
	{
		// Does nothing when no medicine is ready, so the cursor and current icon are left alone.
		if (b_ready)
		{
			b_pickUp = false;
			SetParticle(true);
			mouseCursor.SetCursor("DefaultCursor_icon");
			properties.o_currentIcon.Clear();
		}
	}
}
