/*
 * During the tutorial, shows a localized tooltip, looked up from the parent object's name, while
 * the mouse is over this collider, and clears it on exit.
 */
using System;
using UnityEngine;

[Serializable]
public class stableColtCollider : MonoBehaviour
{
	string s_tooltip;
	
	public void Start (){
		s_tooltip = dictionary.GetWord("T_" + transform.parent.name, profile.language, 2);
	}
	

	public void OnMouseEnter (){
		if (profile.b_tutorial) mouseCursor.SetTooltip(true, s_tooltip);
	}
	

	public void OnMouseExit (){
		mouseCursor.SetTooltip(false, string.Empty);
	}
}
