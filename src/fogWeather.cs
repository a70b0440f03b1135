/*
 * Raises global fog density by 0.002 per second while profile.s_weather is in the foggy list, up
 * to f_maxDensity, and lowers it again to f_minDensity once it is not. Start sets the minimum
 * density and copies the inspector array into an ArrayList for lookups.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class fogWeather : MonoBehaviour
{
	public float f_minDensity;

	public float f_maxDensity;

	public string[] s_foggyWeathers;

	private bool b_active;

	private string s_prevWeather;

	private ArrayList s_fogWeathers;

	public fogWeather()
	{
		b_active = false;
		s_fogWeathers = new ArrayList();
	}

	public void Start()
	{
		RenderSettings.fogDensity = f_minDensity;
		checked
		{
			string weather;
			int i = 0;
			int length = s_foggyWeathers.Length;
			while (i < length)
			{
				weather = s_foggyWeathers[i];
				s_fogWeathers.Add(weather);
				i++;
			}
		}
	}

	public void Update()
	{
		if (s_fogWeathers.Contains(profile.s_weather) && !b_active)
		{
			RenderSettings.fogDensity += 0.002f * Time.deltaTime;
			s_prevWeather = name;
			if (!(RenderSettings.fogDensity < f_maxDensity))
			{
				b_active = true;
				RenderSettings.fogDensity = f_maxDensity;
			}
		}
		// Only the instance whose object name was stored while raising fog lowers it. Reaching the
		// minimum clears that name, which ends the descent.
		if (!s_fogWeathers.Contains(profile.s_weather) && s_prevWeather == name)
		{
			RenderSettings.fogDensity -= 0.002f * Time.deltaTime;
			if (!(RenderSettings.fogDensity > f_minDensity))
			{
				b_active = false;
				s_prevWeather = "";
				RenderSettings.fogDensity = f_minDensity;
			}
		}
	}
}
