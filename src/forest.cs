using System;
using UnityEngine;

[Serializable]
public class forest : MonoBehaviour
{
	public Material m_spring;

	public Material m_summer;

	public Material m_fall;

	public Material m_winter;

	private string s_season;

	private bool b_fade;

	public forest()
	{
		b_fade = false;
	}

	public void Start()
	{
		string a = profile.s_season;
		if (a == "Spring")
		{
			Color color = m_spring.color;
			color.a = 1;
			m_spring.color = color;
			Color color2 = m_summer.color;
			color2.a = 0;
			m_summer.color = color2;
			Color color3 = m_fall.color;
			color3.a = 0;
			m_fall.color = color3;
			Color color4 = m_winter.color;
			color4.a = 0;
			m_winter.color = color4;
		}
		else if (a == "Summer")
		{
			Color color5 = m_spring.color;
			color5.a = 0;
			m_spring.color = color5;
			Color color6 = m_summer.color;
			color6.a = 1;
			m_summer.color = color6;
			Color color7 = m_fall.color;
			color7.a = 0;
			m_fall.color = color7;
			Color color8 = m_winter.color;
			color8.a = 0;
			m_winter.color = color8;
		}
		else if (a == "Fall")
		{
			Color color9 = m_spring.color;
			color9.a = 0;
			m_spring.color = color9;
			Color color10 = m_summer.color;
			color10.a = 0;
			m_summer.color = color10;
			Color color11 = m_fall.color;
			color11.a = 1;
			m_fall.color = color11;
			Color color12 = m_winter.color;
			color12.a = 0;
			m_winter.color = color12;
		}
		else if (a == "Winter")
		{
			Color color13 = m_spring.color;
			color13.a = 0;
			m_spring.color = color13;
			Color color14 = m_summer.color;
			color14.a = 0;
			m_summer.color = color14;
			Color color15 = m_fall.color;
			color15.a = 0;
			m_fall.color = color15;
			Color color16 = m_winter.color;
			color16.a = 1;
			m_winter.color = color16;
		}
	}

	public void Update()
	{
		if (profile.s_season != s_season)
		{
			b_fade = true;
			s_season = profile.s_season;
		}
		if (!b_fade)
		{
			return;
		}
		string a = profile.s_season;
		if (a == "Spring")
		{
			float num = m_spring.color.a + 0.2f * Time.deltaTime;
			Color color = m_spring.color;
			color.a = num;
			m_spring.color = color;
			float num2 = m_winter.color.a - 0.2f * Time.deltaTime;
			Color color2 = m_winter.color;
			color2.a = num2;
			m_winter.color = color2;
			if (!(m_spring.color.a < 1))
			{
				Color color3 = m_winter.color;
				color3.a = 0;
				m_winter.color = color3;
				b_fade = false;
			}
		}
		else if (a == "Summer")
		{
			float num3 = m_summer.color.a + 0.2f * Time.deltaTime;
			Color color4 = m_summer.color;
			color4.a = num3;
			m_summer.color = color4;
			float num4 = m_spring.color.a - 0.2f * Time.deltaTime;
			Color color5 = m_spring.color;
			color5.a = num4;
			m_spring.color = color5;
			if (!(m_summer.color.a < 1))
			{
				Color color6 = m_spring.color;
				color6.a = 0;
				m_spring.color = color6;
				b_fade = false;
			}
		}
		else if (a == "Fall")
		{
			float num5 = m_fall.color.a + 0.2f * Time.deltaTime;
			Color color7 = m_fall.color;
			color7.a = num5;
			m_fall.color = color7;
			float num6 = m_summer.color.a - 0.2f * Time.deltaTime;
			Color color8 = m_summer.color;
			color8.a = num6;
			m_summer.color = color8;
			if (!(m_fall.color.a < 1))
			{
				Color color9 = m_summer.color;
				color9.a = 0;
				m_summer.color = color9;
				b_fade = false;
			}
		}
		else if (a == "Winter")
		{
			float num7 = m_winter.color.a + 0.2f * Time.deltaTime;
			Color color10 = m_winter.color;
			color10.a = num7;
			m_winter.color = color10;
			float num8 = m_fall.color.a - 0.2f * Time.deltaTime;
			Color color11 = m_fall.color;
			color11.a = num8;
			m_fall.color = color11;
			if (!(m_winter.color.a < 1))
			{
				Color color12 = m_fall.color;
				color12.a = 0;
				m_fall.color = color12;
				b_fade = false;
			}
		}
	}
}
