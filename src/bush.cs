/*
 * When b_fade is set, cross-fades a small tree's texture on every season change. Spring uses the
 * Summer texture.
 */
using UnityEngine;

[System.Serializable]
public class bush : MonoBehaviour
{
	public bool b_fade;
	public float f_fadeTime;
	
	private float f_value;
	
	private string s_seasonSave;
	private bool b_fade2;
	
	private float f_direction;
	
	public bush()
	{
		// Start overrides this with -1, so the first season change flips it to +1.
		f_direction=1;
	}
	
	public void Start()
	{
		s_seasonSave=profile.s_season;
		f_direction=-1;
		this.LoadTexture();
	}
	
	public void Update()
	{
		if(b_fade==true)
		{
			if(s_seasonSave!=profile.s_season)
			{
				s_seasonSave=profile.s_season;
				this.LoadTexture();
				
				b_fade2=true;
				f_direction*=-1;
			}
			
			if(b_fade2==true)
			{
				// A full fade takes f_fadeTime seconds; with 2, f_value moves by 0.5 per second.
				f_value+=f_direction*Time.deltaTime*1/f_fadeTime;
				this.renderer.material.SetFloat("_Diff2Diff",f_value);
				
				if(f_direction>0)
				{
					if(f_value>=1)
					{
						b_fade2=false;
						this.renderer.material.SetTexture("_MainTex",null);
					}
				}else
				{
					if(f_value<=0)
					{
						b_fade2=false;
						this.renderer.material.SetTexture("_MainTex2",null);
					}
				}
			}
			
		}
	}
	
	/// <summary>
	/// Fills _MainTex when it is empty, otherwise _MainTex2. This relies on the previous fade
	/// having cleared one slot.
	/// </summary>
	public void LoadTexture()
	{
		string s_season=null;
		Texture t_texture=null;
		
		switch(profile.s_season)
		{
			case "Spring":
				s_season="Summer";
				break;
			default: 
				s_season=profile.s_season;
				break;
		}
		
		t_texture=(Texture)Resources.Load("Bush/SmallTree_"+s_season);
		
		if(this.renderer.material.GetTexture("_MainTex")==null)
			this.renderer.material.SetTexture("_MainTex",t_texture);
		else
			this.renderer.material.SetTexture("_MainTex2",t_texture);
	}
}
