/*
 * Keeps active the weather effect object that matches profile.s_weather. Start turns on the
 * current one. On each change, Update turns off the object for the previous value and turns on the
 * new one.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;

[System.Serializable]
public class farmFogControl : MonoBehaviour
{
    public GameObject go_sunny;
    public GameObject go_fog;
    public GameObject go_storm;
    public GameObject go_rainbow;
    public GameObject go_rain;
    public GameObject go_snow;
    public GameObject go_blizzard;
    string s_weatherSave;

    public void Start()
    {
        SetWeatherFog(profile.s_weather, true);
    }

    public void Update()
    {
        if (s_weatherSave != profile.s_weather)
        {
            // s_weatherSave starts null, so the first Update only re-enables the current weather
            // and records it.
            SetWeatherFog(s_weatherSave, false);
            SetWeatherFog(profile.s_weather, true);
            s_weatherSave = profile.s_weather;
        }
    }

    public void SetWeatherFog(string as_weather, bool ab_value)
    {
        // Weather names other than the seven listed are ignored.
        if (as_weather == "Sunny")
        {
            go_sunny.active = ab_value;
        }
        else if (as_weather == "Fog")
        {
            go_fog.active = ab_value;
        }
        else if (as_weather == "Storm")
        {
            go_storm.active = ab_value;
        }
        else if (as_weather == "Rainbow")
        {
            go_rainbow.active = ab_value;
        }
        else if (as_weather == "Rain")
        {
            go_rain.active = ab_value;
        }
        else if (as_weather == "Snow")
        {
            go_snow.active = ab_value;
        }
        else if (as_weather == "Blizzard")
        {
            go_blizzard.active = ab_value;
        }
    }
}
