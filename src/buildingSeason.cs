/*
 * Gives a building its summer or snow texture from the shared profile season. Entering or leaving
 * winter cross-fades between the textures through the shader's _Diff2Diff blend of _MainTex and
 * _MainTex2. Changes between non-winter seasons only update the stored season.
 */
using UnityEngine;

[System.Serializable]
public class buildingSeason : MonoBehaviour
{
	private GameObject prof;
	private profile properties;
	
	public string s_summer;
	
	private object s_season;
	private Texture t_texture;
	
	private float f_dir;
	private float f_value;
	
    public void Start()
    {

		prof=GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		
		s_season=profile.s_season;

		// Starts at -0.2, so the first winter change flips it to +0.2, and a fade then takes 5
		// seconds.
		f_dir=0.2f*-1;
		f_value=0;
		
		if (profile.s_season == "Winter")
			t_texture=(Texture)Resources.Load(s_summer+"Snow");	
		else
			t_texture=(Texture)Resources.Load(s_summer);	
		
		this.renderer.material.SetFloat("_Diff2Diff",f_value);
		this.renderer.material.SetTexture("_MainTex",t_texture);
	}
	
    public void Update()
    {
		if(!object.Equals(s_season,profile.s_season))	//Prüfung die Saison ob geändert wurde
		{
			if(profile.s_season=="Winter" || object.Equals(s_season,"Winter"))
			{

				if(profile.s_season=="Winter")
					t_texture=(Texture)Resources.Load(s_summer+"Snow");	
				else
					t_texture=(Texture)Resources.Load(s_summer);
				
				// The direction alternates at each winter boundary. The new texture goes into the
				// slot being faded toward: _MainTex2 while f_value rises to 1, _MainTex while it
				// falls to 0.
				f_dir*=-1;
				
				if(f_dir>0)
					this.renderer.material.SetTexture("_MainTex2",t_texture);
				else	
					this.renderer.material.SetTexture("_MainTex",t_texture);
			}
			s_season=profile.s_season;
		}
		
		if(f_value<1 && f_dir>0)	//Überblendung Frühling-Winter
		{
			f_value+=f_dir*Time.deltaTime;
			this.renderer.material.SetFloat("_Diff2Diff",f_value);
			// After a full fade, the texture faded away from is cleared.
			if(f_value>=1)
				this.renderer.material.SetTexture("_MainTex",null);	
		}
		
		if(f_value>0 && f_dir<0)	//Überblendung Winter-Frühling
		{
			f_value+=f_dir*Time.deltaTime;
			this.renderer.material.SetFloat("_Diff2Diff",f_value);
			if(f_value<=0)
				this.renderer.material.SetTexture("_MainTex2",null);	
		}
	}


}
