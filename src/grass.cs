/*
 * The farm's grass ("Grass"). farm sends it the season's messages: Spring shows it at once, green,
 * and lets it run (SetFade, SetRun, StartColorLerp(false), SetColorLerp(0), FadeOut(false)); Fall
 * starts the lerp of its material's colour from c_summer to c_fall; Winter fades it out. While it
 * runs, Update moves the lerp and the fade at f_speed per second. Start takes the current season's
 * look, as tree and forest do, so a farm entered in Fall or Winter does not fade again.
 */
using UnityEngine;

[System.Serializable]
public class grass : MonoBehaviour
{
	public Color c_summer = new Color(1, 1, 1, 1);
	public Color c_fall = new Color(0.8f, 0.6f, 0.3f, 1);
	public float f_speed = 0.2f;

	private bool b_run = true;
	private bool b_colorLerp = false;
	private bool b_fadeOut = false;
	private float f_colorLerp = 0;
	private float f_fade = 1;

	public void Start()
	{
		if (profile.s_season == "Fall" || profile.s_season == "Winter") f_colorLerp = 1;
		if (profile.s_season == "Winter") f_fade = 0;
	}

	/// How much of the grass shows: 0 none, 1 or more all of it.
	public void SetFade(int ai_fade)
	{
		f_fade = (ai_fade >= 1) ? 1 : 0;
	}

	public void SetRun(bool ab_run)
	{
		b_run = ab_run;
	}

	public void StartColorLerp(bool ab_colorLerp)
	{
		b_colorLerp = ab_colorLerp;
	}

	public void SetColorLerp(float af_colorLerp)
	{
		f_colorLerp = af_colorLerp;
	}

	public void FadeOut(bool ab_fadeOut)
	{
		b_fadeOut = ab_fadeOut;
	}

	public void Update()
	{
		if (!b_run) return;
		if (b_colorLerp && f_colorLerp < 1) f_colorLerp += f_speed * Time.deltaTime;
		if (f_colorLerp > 1) f_colorLerp = 1;
		if (b_fadeOut && f_fade > 0) f_fade -= f_speed * Time.deltaTime;
		if (!b_fadeOut && f_fade < 1) f_fade += f_speed * Time.deltaTime;
		if (f_fade < 0) f_fade = 0;
		if (f_fade > 1) f_fade = 1;
		Color c_color = Color.Lerp(c_summer, c_fall, f_colorLerp);
		c_color.a = f_fade;
		renderer.material.color = c_color;
	}
}
