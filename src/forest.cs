/*
 * Cross-fades four seasonal materials by alpha to follow profile.s_season. Start shows only the
 * current season's material. After a season change, Update raises the new season's alpha each
 * frame and lowers the season before it in a fixed spring, summer, fall, winter cycle, until the
 * new one reaches 1.
 */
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
		// Each branch sets one season's alpha to 1 and the other three to 0. Color is a struct, so
		// each copy is edited and then assigned back to the material.
		if (profile.s_season == "Spring")
		{
			Color c_spring = m_spring.color;
			c_spring.a = 1;
			m_spring.color = c_spring;
			Color c_summer = m_summer.color;
			c_summer.a = 0;
			m_summer.color = c_summer;
			Color c_fall = m_fall.color;
			c_fall.a = 0;
			m_fall.color = c_fall;
			Color c_winter = m_winter.color;
			c_winter.a = 0;
			m_winter.color = c_winter;
		}
		else if (profile.s_season == "Summer")
		{
			Color c_spring = m_spring.color;
			c_spring.a = 0;
			m_spring.color = c_spring;
			Color c_summer = m_summer.color;
			c_summer.a = 1;
			m_summer.color = c_summer;
			Color c_fall = m_fall.color;
			c_fall.a = 0;
			m_fall.color = c_fall;
			Color c_winter = m_winter.color;
			c_winter.a = 0;
			m_winter.color = c_winter;
		}
		else if (profile.s_season == "Fall")
		{
			Color c_spring = m_spring.color;
			c_spring.a = 0;
			m_spring.color = c_spring;
			Color c_summer = m_summer.color;
			c_summer.a = 0;
			m_summer.color = c_summer;
			Color c_fall = m_fall.color;
			c_fall.a = 1;
			m_fall.color = c_fall;
			Color c_winter = m_winter.color;
			c_winter.a = 0;
			m_winter.color = c_winter;
		}
		else if (profile.s_season == "Winter")
		{
			Color c_spring = m_spring.color;
			c_spring.a = 0;
			m_spring.color = c_spring;
			Color c_summer = m_summer.color;
			c_summer.a = 0;
			m_summer.color = c_summer;
			Color c_fall = m_fall.color;
			c_fall.a = 0;
			m_fall.color = c_fall;
			Color c_winter = m_winter.color;
			c_winter.a = 1;
			m_winter.color = c_winter;
		}
	}

	public void Update()
	{
		// s_season starts unset, so the first Update begins a fade whenever profile.s_season is
		// set. That fade ends on the same frame, because Start already put the current material at
		// 1.
		if (profile.s_season != s_season)
		{
			b_fade = true;
			s_season = profile.s_season;
		}
		// b_fade stays set until a branch below finishes. A season string other than the four
		// listed leaves it set and changes nothing.
		if (!b_fade)
		{
			return;
		}
		if (profile.s_season == "Spring")
		{
			Color c_spring = m_spring.color;
			// Alpha moves 0.2 per second, so a full fade from 0 takes about five seconds. On the
			// last frame it can pass 1, and it is not clamped here.
			c_spring.a = m_spring.color.a + 0.2f * Time.deltaTime;
			m_spring.color = c_spring;
			Color c_winter = m_winter.color;
			c_winter.a = m_winter.color.a - 0.2f * Time.deltaTime;
			m_winter.color = c_winter;
			// Finishing sets the outgoing material exactly to 0, because the subtraction can take
			// it below 0, as on the first frame when it already starts at 0.
			if (!(m_spring.color.a < 1))
			{
				c_winter = m_winter.color;
				c_winter.a = 0;
				m_winter.color = c_winter;
				b_fade = false;
			}
		}
		else if (profile.s_season == "Summer")
		{
			Color c_summer = m_summer.color;
			c_summer.a = m_summer.color.a + 0.2f * Time.deltaTime;
			m_summer.color = c_summer;
			Color c_spring = m_spring.color;
			c_spring.a = m_spring.color.a - 0.2f * Time.deltaTime;
			m_spring.color = c_spring;
			if (!(m_summer.color.a < 1))
			{
				c_spring = m_spring.color;
				c_spring.a = 0;
				m_spring.color = c_spring;
				b_fade = false;
			}
		}
		else if (profile.s_season == "Fall")
		{
			Color c_fall = m_fall.color;
			c_fall.a = m_fall.color.a + 0.2f * Time.deltaTime;
			m_fall.color = c_fall;
			Color c_summer = m_summer.color;
			c_summer.a = m_summer.color.a - 0.2f * Time.deltaTime;
			m_summer.color = c_summer;
			if (!(m_fall.color.a < 1))
			{
				c_summer = m_summer.color;
				c_summer.a = 0;
				m_summer.color = c_summer;
				b_fade = false;
			}
		}
		else if (profile.s_season == "Winter")
		{
			Color c_winter = m_winter.color;
			c_winter.a = m_winter.color.a + 0.2f * Time.deltaTime;
			m_winter.color = c_winter;
			Color c_fall = m_fall.color;
			c_fall.a = m_fall.color.a - 0.2f * Time.deltaTime;
			m_fall.color = c_fall;
			if (!(m_winter.color.a < 1))
			{
				c_fall = m_fall.color;
				c_fall.a = 0;
				m_fall.color = c_fall;
				b_fade = false;
			}
		}
	}
}
