/*
 * Activates the fog object for the season stored in profile.s_season when the scene starts. The
 * four fog objects are assigned in the Inspector, and the other three are left untouched.
 */
using UnityEngine;

[System.Serializable]
/// Inside - Fog
public class insideFog : MonoBehaviour
{
	public GameObject go_springFog;
	public GameObject go_summerFog;
	public GameObject go_fallFog;
	public GameObject go_winterFog;
	
	private GameObject go_activated;
	
	public void Start()
	{
		string s_season = profile.s_season;
		
		if (s_season == "Spring")
			go_activated = go_springFog;
		else if (s_season == "Summer")
			go_activated = go_summerFog;
		else if (s_season == "Fall")
			go_activated = go_fallFog;
		else if (s_season == "Winter")
			go_activated = go_winterFog;
		
		go_activated.active = true;
	}
	
} // class
