/*
 * In tutorial mode, shows a localized tooltip for the parent item each time this object is
 * enabled, and clears it when the object is disabled.
 */
using UnityEngine;

public class itemSelectCircleTutorial : MonoBehaviour 
{
	string s_tooltip=string.Empty;
	bool b_show=false;
	
	public void OnEnable() 
	{
		// b_show is false on the first enable, so the tooltip is skipped then.
		if(b_show && profile.b_tutorial)
		{
			// The text is fetched only once, keyed by T_ plus the parent's name, and then cached.
			if(s_tooltip == string.Empty) 
			{
				string s_item = transform.parent.name;
				string s_itemTooltip = dictionary.GetWord("T_"+s_item,profile.language,2);
				
				SetTooltip(s_itemTooltip);
			}
			mouseCursor.SetTooltip(true,s_tooltip);
		}
		
		b_show = true;
	}
	
	public void OnDisable() 
	{
		if(profile.b_tutorial) 
		{
			b_show = true;
			
			DisableTooltip();
			
			if(s_tooltip == string.Empty) 
			{
				string s_item = transform.parent.name;
				string s_itemTooltip = dictionary.GetWord("T_"+s_item,profile.language,2);
				
				SetTooltip(s_itemTooltip);
			}
		}
	}
	
	public void DisableTooltip()
	{
		mouseCursor.SetTooltip(false,string.Empty);	
	}
	
	public void SetTooltip(string as_tooltip)
	{
		s_tooltip = as_tooltip;
	}
}
