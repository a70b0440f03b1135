/*
 * Grades one arrow-key prompt of a timed combo. A "Start" marker passed to ShowKey arms the
 * prompt's direction, and an "End" marker fails the prompt if it is still armed. While armed,
 * Update reads the arrow keys, and KeyPressed grades a matching key by where the "NowObject" pull
 * lies between the prompt's Start, Icon and End children. Grades go up the hierarchy as BonusCount
 * and IncSuccessKey messages. The first failure disables the children and requests s_wrongAnim,
 * and ComboEnd reports success while b_comboOK holds.
 */
using System;
using UnityEngine;

[Serializable]
public class block : MonoBehaviour
{
	private bool b_up;

	private bool b_down;

	private bool b_left;

	private bool b_right;

	private bool b_keypressed;

	private bool b_getKey = false;

	/// <summary>
	/// Takes the result of each graded press and is cleared by a missed End marker.
	/// </summary>
	private bool b_comboOK = true;

	private bool b_disabled = false;

	private GameObject go_pull;

	private UnityScript.Lang.Array s_tmp1 = new UnityScript.Lang.Array();

	private string[] s_tmp2;

	private Transform tr_parent;

	private Transform tr_start;

	private Transform tr_icon;

	private Transform tr_end;

	private int i_level;

	public string s_wrongAnim;

	public virtual void Start()
	{
		string s_level = null;
		go_pull = GameObject.Find("NowObject");
		// The level is the two characters from index 9 of this object's name; KeyPressed has
		// timing tables only for levels 1 to 5.
		s_level = name.Substring(9, 2);
		i_level = UnityScript.Lang.UnityBuiltins.parseInt(s_level);
	}

	public virtual void Update()
	{
		// Any arrow key ends an armed prompt: the armed direction is graded, any other direction
		// counts as Wrong with code 6, and b_comboOK takes the result, which is false for a wrong
		// key.
		if (b_getKey)
		{
			if (Input.GetKey("up"))
			{
				if (b_up)
				{
					b_keypressed = KeyPressed();
				}
				else
				{
					SendMessageUpwards("BonusCount", "Wrong");
					SendMessageUpwards("IncSuccessKey", 6);
				}
				b_getKey = false;
				b_up = false;
				b_comboOK = b_keypressed;
				b_keypressed = false;
			}
			if (Input.GetKey("down"))
			{
				if (b_down)
				{
					b_keypressed = KeyPressed();
				}
				else
				{
					SendMessageUpwards("BonusCount", "Wrong");
					SendMessageUpwards("IncSuccessKey", 6);
				}
				b_getKey = false;
				b_down = false;
				b_comboOK = b_keypressed;
				b_keypressed = false;
			}
			if (Input.GetKey("left"))
			{
				if (b_left)
				{
					b_keypressed = KeyPressed();
				}
				else
				{
					SendMessageUpwards("BonusCount", "Wrong");
					SendMessageUpwards("IncSuccessKey", 6);
				}
				b_getKey = false;
				b_left = false;
				b_comboOK = b_keypressed;
				b_keypressed = false;
			}
			if (Input.GetKey("right"))
			{
				if (b_right)
				{
					b_keypressed = KeyPressed();
				}
				else
				{
					SendMessageUpwards("BonusCount", "Wrong");
					SendMessageUpwards("IncSuccessKey", 6);
				}
				b_getKey = false;
				b_right = false;
				b_comboOK = b_keypressed;
				b_keypressed = false;
			}
		}
		// b_disabled lets the failure reaction run once, so s_tmp1 only ever holds the single
		// s_wrongAnim name sent to ApplyAnimation.
		if (!b_comboOK && !b_disabled)
		{
			b_disabled = true;
			BroadcastMessage("Disable");
			s_tmp1.Add(s_wrongAnim);
			s_tmp2 = (string[])s_tmp1.ToBuiltin(typeof(string));
			SendMessageUpwards("ApplyAnimation", s_tmp2, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void ShowKey(GameObject ago_button)
	{
		if (ago_button.name == "Start")
		{
			// Kept for KeyPressed and for the End branch, which checks the prompt last armed by a
			// Start marker.
			tr_parent = ago_button.transform.parent;
			tr_icon = tr_parent.Find("Icon");
			tr_icon.SendMessage("SetKey");
			switch (tr_parent.name)
			{
				case "Up":
				{
					b_getKey = true;
					b_up = true;
					break;
				}
				case "Down":
				{
					b_getKey = true;
					b_down = true;
					break;
				}
				case "Left":
				{
					b_getKey = true;
					b_left = true;
					break;
				}
				case "Right":
				{
					b_getKey = true;
					b_right = true;
					break;
				}
			}
		}
		if (ago_button.name == "End")
		{
			// A direction flag still set at End means no key came in time, so the combo fails
			// without any BonusCount message.
			switch (tr_parent.name)
			{
				case "Up":
				{
					if (b_up)
					{
						b_getKey = false;
						b_up = false;
						b_comboOK = false;
					}
					break;
				}
				case "Down":
				{
					if (b_down)
					{
						b_getKey = false;
						b_down = false;
						b_comboOK = false;
					}
					break;
				}
				case "Left":
				{
					if (b_left)
					{
						b_getKey = false;
						b_left = false;
						b_comboOK = false;
					}
					break;
				}
				case "Right":
				{
					if (b_right)
					{
						b_getKey = false;
						b_right = false;
						b_comboOK = false;
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns false for a failing grade. Each level's table splits a distance into three
	/// percentages summing to 100; index 0 is Perfect, 1 is Good, and 2 is Early or Late.
	/// </summary>
	public virtual bool KeyPressed()
	{
		float f_topAccele = default(float);
		float f_topDecele = default(float);
		int[] i_accele = null;
		string[] s_SUCC = new string[]{ "Perfect", "Good", "Early" };
		string[] s_FAIL = new string[]{ "Perfect", "Good", "Late" };
		bool b_status = true;
		float f_space = default(float);
		bool b_current = true;
		int ie_current = 0;
		switch (i_level)
		{
			case 1:
			{
				i_accele = new int[]{ 50, 30, 20 };
				break;
			}
			case 2:
			{
				i_accele = new int[]{ 40, 30, 30 };
				break;
			}
			case 3:
			{
				i_accele = new int[]{ 30, 30, 40 };
				break;
			}
			case 4:
			{
				i_accele = new int[]{ 25, 30, 45 };
				break;
			}
			case 5:
			{
				i_accele = new int[]{ 20, 30, 50 };
				break;
			}
		}
		tr_start = tr_parent.Find("Start");
		tr_end = tr_parent.Find("End");
		// With the pull not past the icon, the Start-to-Icon distance is split with Early next to
		// Start. For level 1 with Start at z 0 and Icon at z 10, Early spans 0 to 2, Good 2 to 5
		// and Perfect 5 to 10, so a pull at z 3 gives Good and code 2 - 1 = 1.
		if (!(tr_icon.position.z < go_pull.transform.position.z))
		{
			f_space = (tr_icon.position.z - tr_start.position.z) / 100f;
			ie_current = (UnityScript.Lang.Extensions.get_length(i_accele) - 1);
			f_topAccele = tr_start.position.z;
			f_topDecele = tr_start.position.z + f_space * i_accele[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(i_accele, ie_current)];
			// If the pull lies in none of the zones, ie_current ends at -1, which is graded as a
			// failure.
			while (b_current && ie_current >= 0)
			{
				if (go_pull.transform.position.z >= f_topAccele)
				{
					if (go_pull.transform.position.z <= f_topDecele)
					{
						b_current = false;
						continue;
					}
				}
				ie_current--;
				f_topAccele = f_topDecele;
				f_topDecele += f_space * i_accele[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(i_accele, ie_current)];
			}
			tr_icon.SendMessage("PressKey", s_SUCC[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(s_SUCC, ie_current)]);
			SendMessageUpwards("BonusCount", s_SUCC[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(s_SUCC, ie_current)]);
			SendMessageUpwards("IncSuccessKey", 2 - ie_current);
			if (ie_current == 2 || ie_current < 0)
			{
				b_status = false;
			}
		}
		// With the pull past the icon, the Icon-to-End distance is split from the icon outward,
		// Perfect first and Late last; these send codes 3, 4 and 5.
		if (tr_icon.position.z < go_pull.transform.position.z)
		{
			f_space = (tr_end.position.z - tr_icon.position.z) / 100f;
			ie_current = 0;
			f_topAccele = tr_icon.position.z;
			f_topDecele = tr_icon.position.z + f_space * i_accele[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(i_accele, ie_current)];
			while (b_current && ie_current < UnityScript.Lang.Extensions.get_length(i_accele))
			{
				if (go_pull.transform.position.z >= f_topAccele)
				{
					if (go_pull.transform.position.z <= f_topDecele)
					{
						b_current = false;
						continue;
					}
				}
				ie_current++;
				f_topAccele = f_topDecele;
				f_topDecele += f_space * i_accele[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(i_accele, ie_current)];
			}
			tr_icon.SendMessage("PressKey", s_FAIL[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(s_FAIL, ie_current)]);
			SendMessageUpwards("BonusCount", s_FAIL[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(s_FAIL, ie_current)]);
			SendMessageUpwards("IncSuccessKey", ie_current + 3);
			if (ie_current >= 2)
			{
				b_status = false;
			}
		}
		return b_status;
	}

	public virtual void ComboEnd()
	{
		if (b_comboOK)
		{
			SendMessageUpwards("IncSuccessCombo");
		}
	}

	public virtual void Main()
	{
	}
}
