/*
 * On click, makes this object the profile's focused item, first sending ItemFocusChanged to the
 * previously focused item if there was one.
 */
using UnityEngine;

public class itemFocusChanged : MonoBehaviour 
{
	GameObject prof;
	profile properties;
	
	// Use this for initialization
	void Start () 
	{
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
	}
	
	public void OnMouseDown() 
	{
		if(this.enabled)
			if(properties.go_item!=this.gameObject)
		{
			if(properties.go_item!=null) 
				properties.go_item.SendMessage("ItemFocusChanged",SendMessageOptions.DontRequireReceiver);
			
			properties.go_item = this.gameObject;
		}
	}
}
