/*
 * Looks up the tooltip once, keyed by T_ plus the grandparent's name in the profile language. It
 * shows on hover only during the tutorial and is always cleared on exit.
 */
using UnityEngine;

[System.Serializable]

public class trophyTooltip : MonoBehaviour
{
	
	private string s_tooltip;
			
	public void Start ()
	{
		string s_building = null;
		s_building = transform.parent.parent.name;
		
		s_tooltip = dictionary.GetWord(("T_" + s_building), profile.language, 2);
	}

	public void OnMouseEnter () 
	{
		if(profile.b_tutorial)
		{
			mouseCursor.SetTooltip(true, s_tooltip);
		}

	}
	
	public void OnMouseExit ()
	{
		mouseCursor.SetTooltip(false, string.Empty);
	}
}
