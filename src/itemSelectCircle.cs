/*
 * Shows the assigned selection object on hover while enabled, and hides it at start and on exit.
 */
using UnityEngine;

public class itemSelectCircle : MonoBehaviour 
{
 	public GameObject go_select;

	
	
	// Use this for initialization
	void Start () 
	{
		go_select.SetActiveRecursively(false);
		
	}
	
	public void OnMouseEnter() 
	{
		if(this.enabled)
			go_select.SetActiveRecursively(true);
	}
	
	public void OnMouseExit() 
	{
		go_select.SetActiveRecursively(false);
	}
}
