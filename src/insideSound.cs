/*
 * On scene start, loads every prefab under InsideSound/<current building>/<season folder> in
 * Resources and instantiates each one. Spring and Summer share a folder; for example, the Stable
 * in Summer loads InsideSound/Stable/SpringSummer.
 */
using UnityEngine;

[System.Serializable]
/// Inside - Sound
public class insideSound : MonoBehaviour
{
	public void Start()
	{
		object[] ao_clips = null;
		string s_folder = null;
		string s_season = profile.s_season;
		
		if (s_season == "Spring")
			s_folder = "SpringSummer";
		else if (s_season == "Summer")
			s_folder = "SpringSummer";
		else if (s_season == "Fall")
			s_folder = "Fall";
		else if (s_season == "Winter")
			s_folder = "Winter";
		
		ao_clips = Resources.LoadAll("InsideSound/" + profile.currentBuilding + "/" + s_folder, typeof(GameObject));
		foreach (GameObject go_item in ao_clips)
		{
			Instantiate(go_item);
		}
	}
	
} // class
