/*
 * Sets the scene's global fog on enable, either at once or, with b_fade, by recording the current
 * fog and blending toward the target in Update.
 */
using System;
using UnityEngine;

[Serializable]
public class fog : MonoBehaviour
{
	public float f_density;

	public Color c_color;

	public bool b_fade;

	public float f_fadeTime;

	private float f_startDensity;

	private Color c_startColor;

	private float f_lerp;

	public void OnEnable()
	{
		if (!b_fade)
		{
			RenderSettings.fogColor = c_color;
			RenderSettings.fogDensity = f_density;
		}
		else
		{
			c_startColor = RenderSettings.fogColor;
			f_startDensity = RenderSettings.fogDensity;
		}
		f_lerp = 0;
		RenderSettings.fog = true;
	}

	public void Update()
	{
		if (b_fade && f_lerp < 1)
		{
			// f_lerp gains deltaTime/f_fadeTime each frame, so a 2 s fade at 0.5 s frames reaches
			// 1 after four frames; Lerp clamps any overshoot.
			f_lerp += Time.deltaTime * 1 / f_fadeTime;
			RenderSettings.fogColor = Color.Lerp(c_startColor, c_color, f_lerp);
			RenderSettings.fogDensity = Mathf.Lerp(f_startDensity, f_density, f_lerp);
		}
	}
}
