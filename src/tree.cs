/*
 * Drives one tree's look from the shared profile state. Start reads the current season and
 * weather, sets the trunk and both branch materials to that season's state, and starts a looping
 * sway clip after a random delay. Update then polls the profile every frame. A season change
 * raises one flag, and the matching fade routine below runs each frame until its end test clears
 * that flag. Weather changes cross-fade the sway clip, and an optional sine wave swings the
 * sibling shadow root's z angle between two limits.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tree : MonoBehaviour
{

	float f_tRotation;
	float f_deg;

	public bool b_rotate = false;
	public int i_minAngle;
	public int i_maxAngle;
	float f_rotate;
	/// <summary>
	/// Seconds fed to the shadow swing. It is seeded from profile.i_seconds in Start, so the
	/// swing's phase follows that clock.
	/// </summary>
	float f_time;
	GameObject prof;
	profile properties;
	/// <summary>
	/// Update raises each flag on a season change, and the flag's routine clears it once the fade
	/// completes. All four routines share f_fade, so flags that overlap would advance it together.
	/// </summary>
	bool b_winter = false;
	bool b_spring = false;
	bool b_summer = false;
	bool b_fall = false;
	Transform tr_treeTrunk;
	Transform tr_treeBranchA;
	Transform tr_treeBranchB;

	string s_season;

	/// <summary>
	/// Fade speed per second. At 0.2, a full 0-to-1 ramp takes 5 seconds.
	/// </summary>
	float f_value = .2f;
	float f_fade = 0;

	/// <summary>
	/// These delays hold back the outgoing branch's fade. The 1 fields are the live countdowns and
	/// are reset from these when a fade ends. Winter's 0 lets BranchB start fading at once, while
	/// Summer's 1 keeps BranchA opaque for the first second.
	/// </summary>
	float f_winterDelay = 0;
	float f_winterDelay1;
	float f_summerDelay = 1;
	float f_summerDelay1;

	string s_weather;
	string s_currentAnim;
	bool b_seasonFade;

	Transform tr_shadowRoot;
	
	public IEnumerator Start ()
	{
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));

		f_winterDelay1 = f_winterDelay;
		f_summerDelay1 = f_summerDelay;

		// Only the parent's direct children are checked; if several are named ShadowRoot, the last
		// one wins.
		foreach(Transform child in transform.parent)
		{
			if(child.name == "ShadowRoot")
			{
				tr_shadowRoot = child;
			}	
		}

		// Season fades and weather-driven sway run only on the Farm building. Elsewhere the tree
		// keeps its start-up look and plain Wind.
		if(profile.currentBuilding == "Farm")
		{
			b_seasonFade = true;
		}
		else
		{
			b_seasonFade = false;
		}

		tr_treeTrunk = transform.Find("TreeAMesh");
		tr_treeBranchA = transform.Find("BranchA");
		tr_treeBranchB = transform.Find("BranchB");

		s_season = profile.s_season;
		s_weather = profile.s_weather;


		f_time = profile.i_seconds;

		Color c_color;

		// Each case writes the values the fade routines below leave at the end of that season, so
		// a later fade continues from the same state. Only Winter sets the trunk here, and an
		// unknown season leaves the materials as authored.
		switch(s_season)
		{
			case "Winter" :
				tr_treeTrunk.renderer.material.SetFloat("_Diff2Diff", 1);
				c_color = tr_treeBranchA.renderer.material.color;
				c_color.a = 1;
				tr_treeBranchA.renderer.material.color = c_color;
				tr_treeBranchA.renderer.material.SetFloat("_Diff2Diff", 0);
				c_color = tr_treeBranchB.renderer.material.color;
				c_color.a = 0;
				tr_treeBranchB.renderer.material.color = c_color;
				tr_treeBranchB.gameObject.active = false;
				break;
			case "Spring" :
				c_color = tr_treeBranchA.renderer.material.color;
				c_color.a = 1;
				tr_treeBranchA.renderer.material.color = c_color;
				tr_treeBranchA.renderer.material.SetFloat("_Diff2Diff", 1);
				c_color = tr_treeBranchB.renderer.material.color;
				c_color.a = 0;
				tr_treeBranchB.renderer.material.color = c_color;
				tr_treeBranchB.gameObject.active = false;
				break;
			case "Summer" :
				c_color = tr_treeBranchA.renderer.material.color;
				c_color.a = 0;
				tr_treeBranchA.renderer.material.color = c_color;
				tr_treeBranchA.gameObject.active = false;
				c_color = tr_treeBranchB.renderer.material.color;
				c_color.a = 1;
				tr_treeBranchB.renderer.material.color = c_color;
				tr_treeBranchB.renderer.material.SetFloat("_Diff2Diff", 0);
				break;
			case "Fall" :
				c_color = tr_treeBranchA.renderer.material.color;
				c_color.a = 0;
				tr_treeBranchA.renderer.material.color = c_color;
				tr_treeBranchA.gameObject.active = false;
				c_color = tr_treeBranchB.renderer.material.color;
				c_color.a = 1;
				tr_treeBranchB.renderer.material.color = c_color;
				tr_treeBranchB.renderer.material.SetFloat("_Diff2Diff", 1);
				break;
		}

		animation.wrapMode = WrapMode.Loop;

		if(b_seasonFade)
		{
			s_currentAnim = GetWeatherAnim(s_weather);
		}
		else
		{
			s_currentAnim = "Wind";
		}

		// A random 0 to 1 second wait keeps neighbouring trees from swaying in step.
		yield return new WaitForSeconds(Random.Range(0f, 1f));
		animation.Play(s_currentAnim);
	}

	public void Update ()
	{
		string s_newAnim;

		// Each test compares the profile's season with the cached one, so a flag is raised once
		// per change rather than every frame.
		if(b_seasonFade)
		{
			if(profile.s_season == "Winter")
			{
				if(s_season != "Winter")
				{
					s_season = profile.s_season;
					b_winter = true;
				}
			}

			if(profile.s_season == "Spring")
			{
				if(s_season != "Spring")
				{
					s_season = profile.s_season;
					b_spring = true;
				}
			}

			if(profile.s_season == "Summer")
			{
				if(s_season != "Summer")
				{
					s_season = profile.s_season;
					b_summer = true;
				}
			}

			if(profile.s_season == "Fall")
			{
				if(s_season != "Fall")
				{
					s_season = profile.s_season;
					b_fall = true;
				}
			}
		}

		// A countdown runs only while its fade is active.
		if(b_winter && f_winterDelay1 > 0)
		{
			f_winterDelay1 -= Time.deltaTime;
		}
		if(b_winter)
		{
			Winter();
		}
		if(b_spring)
		{
			Spring();
		}

		if(b_summer && f_summerDelay1 > 0)
		{
			f_summerDelay1 -= Time.deltaTime;
		}
		if(b_summer)
		{
			Summer();
		}
		if(b_fall)
		{
			Fall();
		}	

		// The clip cross-fades over 3 seconds only when the mapped clip differs. For example,
		// going from Rain to Snow keeps Wind playing.
		if(s_weather != profile.s_weather && b_seasonFade)
		{
			s_weather = profile.s_weather;
			s_newAnim = GetWeatherAnim(s_weather);

			if(s_currentAnim != s_newAnim)
			{
				s_currentAnim = s_newAnim;

				animation.CrossFade(s_newAnim, 3f);
			}
		}

		if(b_rotate)
		{

			// The angle advances one degree per second, so the sine cycle lasts 360 seconds, and
			// the result is mapped into 0..1. At f_time 0, f_deg is 225, sin is about -0.71 and t
			// is about 0.15, close to i_minAngle. t reaches 0 at 270 degrees and 1 at 450.
			f_deg = 225 + (f_time * 1);			
			f_time += Time.deltaTime;

			f_tRotation = ((Mathf.Sin(f_deg * Mathf.Deg2Rad) + 1) / 2);
			// Only z is interpolated; x and y are read back from the current rotation and kept.
			tr_shadowRoot.localRotation = Quaternion.Lerp (Quaternion.Euler(tr_shadowRoot.localEulerAngles.x, tr_shadowRoot.localEulerAngles.y, i_minAngle), Quaternion.Euler(tr_shadowRoot.localEulerAngles.x, tr_shadowRoot.localEulerAngles.y, i_maxAngle),f_tRotation); 


		}



	}


	
	//---------------------------
	// Winter
	//---------------------------
	
	public void Winter()
	{
		// Summer and Fall leave BranchA inactive, so it is switched back on before it fades in.
		tr_treeBranchA.gameObject.active = true;
		
		// The trunk's _Diff2Diff and BranchA's alpha rise together, which takes about 5 seconds.
		f_fade += f_value * Time.deltaTime;
		tr_treeTrunk.renderer.material.SetFloat("_Diff2Diff", f_fade);

		Color c_color = tr_treeBranchA.renderer.material.color;
		c_color.a += f_value * Time.deltaTime;
		tr_treeBranchA.renderer.material.color = c_color;

		if(f_winterDelay1 <= 0)
		{
		c_color = tr_treeBranchB.renderer.material.color;
		c_color.a -= f_value * Time.deltaTime;
		tr_treeBranchB.renderer.material.color = c_color;
		}

		// The fade ends only when the trunk ramp is done and BranchB is fully transparent. BranchB
		// is then hidden and its _Diff2Diff reset to 0, matching the Winter start-up state.
		if(f_fade >= 1 && tr_treeBranchB.renderer.material.color.a <= 0)
		{
			f_fade = 0;
			tr_treeBranchB.renderer.material.SetFloat("_Diff2Diff", 0);
			tr_treeBranchB.gameObject.active = false;
			b_winter = false;
			f_winterDelay1 = f_winterDelay;
		}
	}

	//---------------------------
	// Spring
	//---------------------------
	
	public void Spring()
	{
		// f_fade is written before it advances, so the trunk ramps from 1 to 0 while BranchA ramps
		// from 0 to 1.
		tr_treeTrunk.renderer.material.SetFloat("_Diff2Diff", 1 - f_fade);
		tr_treeBranchA.renderer.material.SetFloat("_Diff2Diff", f_fade);

		f_fade += f_value * Time.deltaTime;
		
		if(f_fade >= 1)
		{
			f_fade = 0;
			b_spring = false;
		}
	}	
	
	//---------------------------
	// Summer
	//---------------------------
	
	public void Summer()
	{
		// BranchB is shown before its alpha climbs. Because BranchA waits out the 1-second delay,
		// the whole fade takes about 6 seconds.
		tr_treeBranchB.gameObject.active = true;

		Color c_color;

		if(f_summerDelay1 <= 0)
		{
		c_color = tr_treeBranchA.renderer.material.color;
		c_color.a -= f_value * Time.deltaTime;
		tr_treeBranchA.renderer.material.color = c_color;
		}
		
		c_color = tr_treeBranchB.renderer.material.color;
		c_color.a += f_value * Time.deltaTime;
		tr_treeBranchB.renderer.material.color = c_color;
		
		// Once B is opaque and A transparent, A is hidden and its _Diff2Diff reset to 0, matching
		// the Summer start-up state.
		if(tr_treeBranchB.renderer.material.color.a >= 1 && tr_treeBranchA.renderer.material.color.a <= 0)
		{
			f_fade = 0;
			tr_treeBranchA.renderer.material.SetFloat("_Diff2Diff", 0);
			tr_treeBranchA.gameObject.active = false;
			b_summer = false;
			f_summerDelay1 = f_summerDelay;
		}
	}
	
	//---------------------------
	// Fall
	//---------------------------
	
	public void Fall()
	{
		// Only BranchB's _Diff2Diff ramps from 0 to 1; the alphas stay as Summer left them.
		tr_treeBranchB.renderer.material.SetFloat("_Diff2Diff", f_fade);

		f_fade += f_value * Time.deltaTime;
		
		if(f_fade >= 1)
		{
			f_fade = 0;
			b_fall = false;
		}
	}	

	/// <summary>
	/// Storm and Blizzard map to the Storm clip, and the other listed weathers map to Wind. Any
	/// other string returns null.
	/// </summary>
	public string GetWeatherAnim(string as_weather)
	{
		string s_anim = null;

		switch (as_weather)
		{
			case "Sunny":
				s_anim = "Wind";
				break;
			case "Fog":		
				s_anim = "Wind";
				break;
			case "Rainbow":			
				s_anim = "Wind";
				break;
			case "Rain":			
				s_anim = "Wind";
				break;
			case "Snow":			
				s_anim = "Wind";
				break;
			case "Storm":			
				s_anim = "Storm";
				break;
			case "Blizzard":		
				s_anim = "Storm";
				break;
		}

		return s_anim;

	}

}
