/*
 * Marks a stable item as selected while the shop is open. A click or SetFocus shows the optional
 * ItemSelect object found under the grandparent and sends SetSelect false to this object's
 * scripts. ItemFocusChanged hides that object and sends SetSelect true. SetFocus also stores this
 * object as the profile's current item, and it does this even when the shop is closed.
 */
using System;
using UnityEngine;

[Serializable]
public class stableItem : MonoBehaviour
{
	GameObject prof;
	profile properties;
	
	GameObject go_shop;
	shop sc_shop;
	
	GameObject go_select;
	
	public void Start (){
		Transform tr_select = null;
		prof = GameObject.Find("profile");
		properties = (profile) prof.GetComponent(typeof(profile));
		go_shop = GameObject.Find("Shop");
		sc_shop = (shop) go_shop.GetComponent(typeof(shop));
		tr_select = transform.parent.parent.Find("ItemSelect");
		if (tr_select != null) go_select = tr_select.gameObject;
	}
	

	public void OnMouseDown (){
		if (sc_shop.b_shop) GetFocus();
	}
	

	public void ItemFocusChanged (){
		if (sc_shop.b_shop) LostFocus();
	}
	

	public void GetFocus (){
		gameObject.SendMessage("SetSelect", false, SendMessageOptions.DontRequireReceiver);
		if (go_select != null) go_select.SetActiveRecursively(true);
	}
	

	public void LostFocus (){
		gameObject.SendMessage("SetSelect", true, SendMessageOptions.DontRequireReceiver);
		if (go_select != null) go_select.SetActiveRecursively(false);
	}
	

	public void SetFocus (){
		properties.go_item = gameObject;
		GetFocus();
	}
}
