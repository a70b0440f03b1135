/*
 * Blends a light's color and intensity toward targets chosen by the season and weather strings on
 * profile, and can swing the object between two angles about the X axis. Start snaps the light to
 * the current season and weather and records them. From then on, Update compares profile's strings
 * with the recorded ones each frame. When they differ, it interpolates over about five seconds and
 * records the new value once the blend parameter reaches 1.
 */
using UnityEngine;

[System.Serializable]
public class sun : MonoBehaviour{
	
	//sun variables
	public bool		b_rotate;
	/// <summary>
	/// Angles in degrees about the X axis; the rotation swings between these two ends.
	/// </summary>
	public int		i_minAngle;
	public int		i_maxAngle;
	
	//color variables
	public Color	c_springColor;
	public Color	c_summerColor;
	public Color	c_fallColor;
	public Color	c_winterColor;
	
	//lightDensity variables
	public float	f_sunnyIntensity;
	public float	f_fogIntensity;
	public float	f_stormIntensity;
	public float	f_rainbowIntensity;
	public float	f_snowIntensity;
	public float	f_blizzardIntensity;
	public float	f_rainIntensity;
	
	//sunRotation variables
	private float	f_deg;
	/// <summary>
	/// Blend factor in 0..1 between i_minAngle and i_maxAngle, derived from a sine of elapsed time.
	/// </summary>
	private float	f_tRotation;
	
	//transitions variables
	private float	f_tColor;
	/// <summary>
	/// Grows by 0.2 per second while a weather change is pending. A second change during a blend
	/// keeps this value, so the new blend starts partway through.
	/// </summary>
	private float	f_tIntensity;
	/// <summary>
	/// Last settled intensity, used as the start point of every weather blend.
	/// </summary>
	private float	f_intensity;
	
	/// <summary>
	/// Season and weather the light last settled on; Update blends only while these differ from
	/// profile's.
	/// </summary>
	private string	s_season;
	private string	s_weather;
	
	private Transform tr_this;
	
	/// <summary>
	/// Seconds fed to the rotation sine, seeded from profile.i_seconds so the sun position
	/// continues from that time.
	/// </summary>
	private float f_time;
	
	public void  Start (){
		
		tr_this	= transform;
		
		// Only the string that matches takes effect; a season or weather string that matches
		// nothing leaves the value set in the editor.
		if(profile.s_season == "Spring")
			light.color		=	c_springColor;
		if(profile.s_season == "Summer")
			light.color		=	c_summerColor;
		if(profile.s_season == "Fall")
			light.color		=	c_fallColor;
		if(profile.s_season == "Winter")
			light.color		=	c_winterColor;
		
		if(profile.s_weather == "Sunny")
			light.intensity	=	f_sunnyIntensity;
		if(profile.s_weather == "Fog")
			light.intensity	=	f_fogIntensity;
		if(profile.s_weather == "Storm")
			light.intensity	=	f_stormIntensity;
		if(profile.s_weather == "Rainbow")
			light.intensity	=	f_rainbowIntensity;
		if(profile.s_weather == "Snow")
			light.intensity	=	f_snowIntensity;
		if(profile.s_weather == "Blizzard")
			light.intensity	=	f_blizzardIntensity;
		if(profile.s_weather == "Rain")
			light.intensity	=	f_rainIntensity;
		
		s_season	=	profile.s_season;
		s_weather	=	profile.s_weather;
		
		// Must be read after the weather branch above so the first weather blend starts from the
		// intensity actually shown.
		f_intensity	=	light.intensity;
		
		f_time		=	profile.i_seconds;
	}
	
	public void  Update (){
		
		//season color
		if(profile.s_season == "Spring"){
			if(s_season != profile.s_season){
				// The blend always starts from the preceding season in the fixed cycle (winter to
				// spring), not from the color currently on the light.
				this.light.color	=	Color.Lerp(c_winterColor, c_springColor, f_tColor);
				// At 0.2 per second the blend takes about 5 seconds; at 60 fps each frame adds
				// about 0.0033.
				f_tColor		+=	0.2f*Time.deltaTime;
				if(f_tColor>=1){
					s_season	=	profile.s_season;
					f_tColor	=	0;
				}
			}
		}
		
		if(profile.s_season == "Summer"){
			if(s_season != profile.s_season){
				this.light.color	=	Color.Lerp(c_springColor, c_summerColor, f_tColor);
				f_tColor		+=	0.2f*Time.deltaTime;
				if(f_tColor>=1){
					s_season	=	profile.s_season;
					f_tColor	=	0;
				}
			}
		}
		
		if(profile.s_season == "Fall"){
			if(s_season != profile.s_season){
				this.light.color	=	Color.Lerp(c_summerColor, c_fallColor, f_tColor);
				f_tColor		+=	0.2f*Time.deltaTime;
				if(f_tColor>=1){
					s_season	=	profile.s_season;
					f_tColor	=	0;
				}
			}
		}
		
		if(profile.s_season == "Winter"){
			if(s_season != profile.s_season){
				this.light.color	=	Color.Lerp(c_fallColor, c_winterColor, f_tColor);
				f_tColor		+=	0.2f*Time.deltaTime;
				if(f_tColor>=1){
					s_season	=	profile.s_season;
					f_tColor	=	0;
				}
			}
		}
		
		//weather intensity
		
		if(profile.s_weather == "Sunny"){
			if(s_weather != profile.s_weather){
				// Unlike the season colors, intensity blends from the last settled value, so any
				// weather can follow any other.
				this.light.intensity	=	Mathf.Lerp(f_intensity, f_sunnyIntensity, f_tIntensity);
				f_tIntensity		+=	0.2f*Time.deltaTime;
				if(f_tIntensity>=1){
					s_weather		=	profile.s_weather;
					// Storing the reached intensity makes it the start of the next weather change.
					f_intensity		=	light.intensity;
					f_tIntensity	=	0;
				}
			}
		}
		
		if(profile.s_weather == "Fog"){
			if(s_weather != profile.s_weather){
				this.light.intensity	=	Mathf.Lerp(f_intensity, f_fogIntensity, f_tIntensity);
				f_tIntensity		+=	0.2f*Time.deltaTime;
				if(f_tIntensity>=1){
					s_weather		=	profile.s_weather;
					f_intensity		=	light.intensity;
					f_tIntensity	=	0;
				}
			}
		}
		
		if(profile.s_weather == "Storm"){
			if(s_weather != profile.s_weather){
				this.light.intensity	=	Mathf.Lerp(f_intensity, f_stormIntensity, f_tIntensity);
				f_tIntensity		+=	0.2f*Time.deltaTime;
				if(f_tIntensity>=1){
					s_weather		=	profile.s_weather;
					f_intensity		=	light.intensity;
					f_tIntensity	=	0;
				}
			}
		}
		
		if(profile.s_weather == "Rainbow"){
			if(s_weather != profile.s_weather){
				this.light.intensity	=	Mathf.Lerp(f_intensity, f_rainbowIntensity, f_tIntensity);
				f_tIntensity		+=	0.2f*Time.deltaTime;
				if(f_tIntensity>=1){
					s_weather		=	profile.s_weather;
					f_intensity		=	light.intensity;
					f_tIntensity	=	0;
				}
			}
		}
		
		if(profile.s_weather == "Snow"){
			if(s_weather != profile.s_weather){
				this.light.intensity	=	Mathf.Lerp(f_intensity, f_snowIntensity, f_tIntensity);
				f_tIntensity		+=	0.2f*Time.deltaTime;
				if(f_tIntensity>=1){
					s_weather		=	profile.s_weather;
					f_intensity		=	light.intensity;
					f_tIntensity	=	0;
				}
			}
		}
		
		if(profile.s_weather == "Blizzard"){
			if(s_weather != profile.s_weather){
				this.light.intensity	=	Mathf.Lerp(f_intensity, f_blizzardIntensity, f_tIntensity);
				f_tIntensity		+=	0.2f*Time.deltaTime;
				if(f_tIntensity>=1){
					s_weather		=	profile.s_weather;
					f_intensity		=	light.intensity;
					f_tIntensity	=	0;
				}
			}
		}
		
		if(profile.s_weather == "Rain"){
			if(s_weather != profile.s_weather){
				this.light.intensity	=	Mathf.Lerp(f_intensity, f_rainIntensity, f_tIntensity);
				f_tIntensity		+=	0.2f*Time.deltaTime;
				if(f_tIntensity>=1){
					s_weather		=	profile.s_weather;
					f_intensity		=	light.intensity;
					f_tIntensity	=	0;
				}
			}
		}
		
		//sun rotation
		//f(t) = (sin(225+t*spd)+1)/2
		
		if(b_rotate){
			// One degree per second, so a full cycle takes 360 seconds. At f_time 0 the sine of
			// 225° gives about 0.146. At 45 it gives 0 (i_minAngle), and at 225 it gives 1
			// (i_maxAngle).
			f_deg			=	225+f_time*1;
			f_time			+=	Time.deltaTime;
			f_tRotation		=	(Mathf.Sin(f_deg*Mathf.Deg2Rad)+1)/2;
			// Quaternion.Lerp between the two X-axis rotations places the sun at fraction
			// f_tRotation between them.
			tr_this.rotation=	Quaternion.Lerp(Quaternion.AngleAxis(i_minAngle, Vector3.right), Quaternion.AngleAxis(i_maxAngle, Vector3.right), f_tRotation);
		}
		
	}
}
