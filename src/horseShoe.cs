/*
 * Turns a finished horseshoe into an item the player can pick up, then either buy or put back. The
 * ShoeReady message arms it: it finds the profile, loads the shoe's item properties and cursor
 * texture, turns on the selection circle and sends SetItem. While armed, each click toggles
 * between held and put down. Holding hides the shoe and stops its particles, and the cursor and
 * the profile's current icon show the item. PutDownItem and ItemFocusChanged undo that. BuyItem
 * disarms the shoe, clears the item, deactivates the object and sets the Y of the anvil collider's
 * center to 0.
 */
using UnityEngine;

[System.Serializable]
public class horseShoe : MonoBehaviour
{
    public GameObject go_particle;
    public GameObject go_anvil;
    
    private GameObject prof;
	private profile properties;

    /// <summary>
    /// Set only by ShoeReady and cleared by BuyItem. Every handler checks it because properties and
    /// sc_itemSelectCircle stay unassigned until ShoeReady runs.
    /// </summary>
    private bool b_ready = false;
    private bool b_pickUp = false;

    private itemSelectCircle sc_itemSelectCircle;
    private Item o_item = new Item();
    private GameObject go_tutorial;

	void OnMouseDown()
	{
		if (b_ready)
		{
			// The first click picks the shoe up, and the next one puts it down again.
			b_pickUp = !b_pickUp;
		    if (b_pickUp)
            {
				SetParticle(false);
				ShowShoes(false);
                mouseCursor.SetCursor(o_item.t_texture);
                // The shoe's properties are copied into the current icon, then the profile's
                // current item is cleared.
                properties.o_currentIcon.SetProperties(o_item.GetProperties()); 
                properties.o_currentItem.Clear();
            }
            else
            {
                PutDownItem();
            }
		}
	}
	
	void OnDisable()
	{
		// A shoe disabled while still armed pays 30 money. BuyItem clears b_ready before it
		// deactivates the object, so a bought shoe pays nothing here.
		if (b_ready) profile.money += 30;
	}

    /// <summary>
    /// Drops the held shoe back onto its spot. Unlike PutDownItem, it leaves the cursor and the
    /// current icon untouched.
    /// </summary>
    void ItemFocusChanged()
    {
        if (b_ready)
        {
            b_pickUp = false;
            SetParticle(true);
            ShowShoes(true);
        }
    }
    
    void ShoeReady(string as_shoe)
    {
        string[] toks;
        b_ready = true;
        
        sc_itemSelectCircle = (itemSelectCircle)gameObject.GetComponent(typeof(itemSelectCircle));
        sc_itemSelectCircle.enabled = true;
        
        // Looked up by name, so a GameObject named "profile" must exist when the shoe becomes
        // ready.
        prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
        
        go_tutorial = GameObject.Find("Tutorial");
        
        SetParticle(true);
        
		toks = properties.GetItemProperties(as_shoe);
		o_item.SetProperties(toks);
        // The cursor texture path is the item's icon name plus "_c" under Icons in Resources.
        o_item.t_texture = (Texture)Resources.Load("Icons/" + o_item.icon + "_c");
        o_item.gold = -1;
        
        gameObject.SendMessage("SetItem", as_shoe, SendMessageOptions.DontRequireReceiver);
    }
    
    void BuyItem()
    {
        b_ready = false;
        b_pickUp = false;
        foreach (Transform tr_child in gameObject.transform) {
            // Child renderers are switched back on before deactivation, in case the shoe was
            // hidden while held.
            tr_child.renderer.enabled = true;                      
        }
        
        sc_itemSelectCircle.enabled = false;
        gameObject.SendMessage("SetItem", string.Empty, SendMessageOptions.DontRequireReceiver);
        o_item.Clear();
        
        gameObject.SetActiveRecursively(false);
        // The center property is read and written through reflection. The code never casts the
        // collider to a concrete type, so any collider class with a "center" Vector3 property
        // works here.
        System.Reflection.PropertyInfo pi_center = go_anvil.collider.GetType().GetProperty("center");
        Vector3 v_center = (Vector3)pi_center.GetValue(go_anvil.collider, null);
        v_center.y = 0;
        pi_center.SetValue(go_anvil.collider, v_center, null);
    }

    public void SetParticle(bool ab_value)
    {
        if (ab_value) go_particle.particleEmitter.emit = true;
        else go_particle.particleEmitter.emit = false;
    }
    
    public void ShowShoes(bool ab_value)
    {
        // Covers the object's own renderer and its direct children only, not deeper descendants.
        renderer.enabled = ab_value;
        foreach (Transform tr_child in gameObject.transform) {
            tr_child.renderer.enabled = ab_value;            
        }
    }
    
    public void PutDownItem()
    {
        if (b_ready)
        {
            b_pickUp = false;
            SetParticle(true);
            ShowShoes(true);
            // Putting the shoe down restores the default cursor and clears the current icon.
            mouseCursor.SetCursor("DefaultCursor_icon");
            properties.o_currentIcon.Clear();
        }
    }
}
