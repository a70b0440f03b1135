/*
 * Gives a building material its summer or snow texture from the global season. In the Farm only,
 * it cross-fades between the two whenever the season enters or leaves winter. The shader mixes
 * _MainTex and _MainTex2 by _Diff2Diff, which Update moves by 0.2 per second toward 1 or toward 0.
 */
using UnityEngine;

public class itemSeason : MonoBehaviour 
{
	GameObject prof;
	profile properties;
	string s_season;
	Texture t_texture;
	float f_dir=0.2f*-1;
	float f_value=0;
	string s_summer;
	bool b_fade = false;
	// Use this for initialization
	void Start () 
	{
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		
		// The snow variant's resource path is the current texture's path with Snow appended.
		s_summer = "Buildings/Textures/"+renderer.material.mainTexture.name;
		s_season = profile.s_season;

		if(profile.currentBuilding=="Farm") b_fade = true;

		
	    switch(profile.s_season)
		{
			case "Winter" : t_texture = Resources.Load(s_summer+"Snow") as Texture; break;
			default : t_texture = Resources.Load(s_summer) as Texture; break;
		}
		
		if(renderer.material.HasProperty("_MainTex2")) renderer.material.SetTexture("_MainTex2",null);
		
		renderer.material.SetTexture("_MainTex",t_texture);
		renderer.material.SetFloat("_Diff2Diff",f_value);
	}
	
	// Update is called once per frame
	void Update () 
	{
	    if(b_fade)
		{
			if(s_season!=profile.s_season)
			{
				
				if(profile.s_season=="Winter" || s_season=="Winter")
				{
					switch(profile.s_season)
					{
						case "Winter" : t_texture = Resources.Load(s_summer+"Snow") as Texture; break;
						default : t_texture = Resources.Load(s_summer) as Texture; break;
					}
					
					// The direction flips on each change into or out of winter. The incoming
					// texture goes into the slot that the fade is moving toward.
					f_dir *= -1;
					if(f_dir>0)	renderer.material.SetTexture("_MainTex2",t_texture);
					else renderer.material.SetTexture("_MainTex",t_texture);
				}
				
				s_season = profile.s_season;
			}
				
			if(f_value<1 && f_dir>0)
			{
				f_value +=  f_dir*Time.deltaTime;
				renderer.material.SetFloat("_Diff2Diff",f_value);
				
				// Once the blend is complete, the slot that was faded away from is cleared.
				if(f_value>=1) renderer.material.SetTexture("_MainTex",null);
		
			}
			
			if(f_value>0 && f_dir<0)
			{
				f_value +=  f_dir*Time.deltaTime;
				renderer.material.SetFloat("_Diff2Diff",f_value);
				
				if(f_value<=0) renderer.material.SetTexture("_MainTex2",null);
		
			}
		}
	}
}
