/*
 * Runs a rhythm training: it spawns rows of arrow objects ahead of the horse, scrolls them toward
 * it, and turns each judged key press into counters and horse animations. Start reads the level
 * and training type from the profile component and lays out the first combo. Update moves the
 * whole row and applies any pending animation change. KeyResult handles each judged key: it tracks
 * how many keys of the current combo were judged and reports counters to go_training by
 * SendMessage. When a combo finishes or fails, KeyResult calls AddCombo for the next one until
 * i_comboCounter reaches zero.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class rhythm : MonoBehaviour
{
	public GameObject go_training;

	private GameObject go_showInfo;

	private GameObject prof;

	private profile properties;

	private string s_type;

	private string[] s_buttons;

	private string[] s_training;

	/// <summary>
	/// Z length of one slot; each arrow or empty slot advances f_distance by this much.
	/// </summary>
	public float f_buttonLength;

	/// <summary>
	/// Arrows per combo, indexed by level minus one; KeyResult treats a combo as finished when its
	/// judged-key count reaches this value.
	/// </summary>
	public int[] i_comboButtonsNumber;

	/// <summary>
	/// Together with i_buttonsMaxDistance this gives an inclusive range for the number of empty
	/// slots drawn after each arrow.
	/// </summary>
	public int[] i_buttonsMinDistance;

	public int[] i_buttonsMaxDistance;

	/// <summary>
	/// Extra empty slots appended after the last arrow of a combo, before the next combo begins.
	/// </summary>
	public int[] i_comboDistance;

	/// <summary>
	/// Z units per second that the row moves toward negative z, indexed by level minus one.
	/// </summary>
	public float[] f_buttonSpeed;

	/// <summary>
	/// Combos in the whole training for each level; Start copies the entry into i_comboCounter.
	/// </summary>
	public int[] i_comboNumbers;

	/// <summary>
	/// Animation strings have the form clip,speed,fade as decoded by SetAnim, with one base entry
	/// per level.
	/// </summary>
	public string[] s_baseAnimsC;

	public string[] s_baseAnimsD;

	public string s_wrongAnimC;

	public string s_wrongAnimD;

	public string[] s_comboAnimsC1;

	public string[] s_comboAnimsC2;

	public string[] s_comboAnimsC3;

	public string[] s_comboAnimsC4;

	public string[] s_comboAnimsC5;

	public string[] s_comboAnimsD1;

	public string[] s_comboAnimsD2;

	public string[] s_comboAnimsD3;

	public string[] s_comboAnimsD4;

	public string[] s_comboAnimsD5;

	/// <summary>
	/// Update calls SetAnim whenever this differs from s_animSave, so assigning it is how the rest
	/// of the class requests an animation.
	/// </summary>
	private string s_currentAnim;

	private string s_animSave;

	/// <summary>
	/// Objects of the most recently spawned combo, walked by DisableComboButtons.
	/// </summary>
	private UnityScript.Lang.Array o_combo;

	/// <summary>
	/// Start sets this equal to i_level; some arrays are indexed by this field and others by
	/// i_level.
	/// </summary>
	private int i_currentLevel;

	private int i_missedButton;

	private bool b_comboOK;

	/// <summary>
	/// Combos still to spawn; AddCombo decrements it before building, and zero places the end
	/// marker.
	/// </summary>
	private int i_comboCounter;

	/// <summary>
	/// Keys judged so far in the current combo; AddCombo has a local of the same name that leaves
	/// this field untouched.
	/// </summary>
	private int i_comboButtons;

	private int i_level;

	public GameObject go_leftArrow;

	public GameObject go_rightArrow;

	public GameObject go_upArrow;

	public GameObject go_downArrow;

	public GameObject go_nullArrow;

	/// <summary>
	/// Combo id of the last judged key; the value Start means no key has been judged yet.
	/// </summary>
	private string s_currentComboId;

	/// <summary>
	/// World z at which the next slot is placed.
	/// </summary>
	private float f_distance;

	private string s_comboAnim;

	/// <summary>
	/// True until the first KeyResult, which applies its animation at once instead of waiting for
	/// Update.
	/// </summary>
	private bool b_firstCombo;

	public rhythm()
	{
		// AddCombo indexes this with Random.Range(0, 4), so it must keep four entries matching the
		// four arrow prefabs.
		s_buttons = new string[] { "up", "down", "left", "right" };
		o_combo = new UnityScript.Lang.Array();
		b_comboOK = true;
		b_firstCombo = true;
	}

	/// <summary>
	/// Needs a GameObject named profile carrying a profile component; index 11 of the training
	/// properties holds the level, and every per-level array is indexed by level minus one. A
	/// training name with neither prefix leaves s_type and s_currentAnim unset.
	/// </summary>
	public virtual void Start()
	{
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		go_showInfo = GameObject.Find("ShowInfo");
		s_training = properties.GetItemProperties(profile.currentTraining);
		i_level = UnityBuiltins.parseInt(s_training[11]);
		i_currentLevel = i_level;
		s_currentComboId = "Start";
		if (profile.currentTraining.StartsWith("TrainingC"))
		{
			s_currentAnim = s_baseAnimsC[RuntimeServices.NormalizeArrayIndex(s_baseAnimsC, checked(i_level - 1))];
			s_animSave = s_currentAnim;
			s_type = "C";
		}
		if (profile.currentTraining.StartsWith("TrainingD"))
		{
			s_currentAnim = s_baseAnimsD[RuntimeServices.NormalizeArrayIndex(s_baseAnimsD, checked(i_level - 1))];
			s_animSave = s_currentAnim;
			s_type = "D";
		}
		s_comboAnim = GetComboAnim(s_type);
		i_comboCounter = i_comboNumbers[RuntimeServices.NormalizeArrayIndex(i_comboNumbers, checked(i_level - 1))];
		// The first combo starts 10 units ahead of the horse.
		f_distance = properties.g_horse.transform.position.z + 10;
		AddCombo(0);
	}

	public virtual void Update()
	{
		// This object is the parent of all spawned slots, so moving it scrolls the whole row as
		// one.
		Vector3 position = transform.position;
		position.z = transform.position.z - f_buttonSpeed[RuntimeServices.NormalizeArrayIndex(f_buttonSpeed, checked(i_currentLevel - 1))] * Time.deltaTime;
		transform.position = position;
		if (s_animSave != s_currentAnim)
		{
			SetAnim(s_currentAnim);
		}
	}

	/// <summary>
	/// Builds one combo: each arrow is a random direction prefab followed by a random run of empty
	/// prefabs, and a fixed gap follows the last arrow. Example: 2 arrows with drawn gaps 1 and 0
	/// and a combo distance of 3 give arrow, empty, arrow, then three empties, which is six slots,
	/// so f_distance grows by 6 times f_buttonLength.
	/// </summary>
	public virtual void AddCombo(int ai_comboIdx)
	{
		UnityScript.Lang.Array o_tmp = new UnityScript.Lang.Array();
		GameObject go_tmp = null;
		int i_comboButtons = default(int);
		int i_distance = default(int);
		int i_button = default(int);
		int i_lastButton = default(int);
		GameObject go_trainingEnd = null;
		i_comboCounter = checked(i_comboCounter - 1);
		i_lastButton = (i_button = -1);
		go_training.SendMessage("IncComboNumber");
		i_comboButtons = i_comboButtonsNumber[RuntimeServices.NormalizeArrayIndex(i_comboButtonsNumber, checked(i_currentLevel - 1))];
		while (i_comboButtons > 0)
		{
			// Both values start at -1, so a direction is always drawn, and it is redrawn until it
			// differs from the previous arrow; the upper bound 4 is exclusive.
			for (; i_lastButton == i_button; i_button = UnityEngine.Random.Range(0, 4))
			{
			}
			i_lastButton = i_button;
			string s_button = s_buttons[RuntimeServices.NormalizeArrayIndex(s_buttons, i_button)];
			if (s_button == "up")
			{
				go_tmp = (GameObject)UnityEngine.Object.Instantiate(go_upArrow, new Vector3(0, 3, f_distance), Quaternion.identity);
			}
			else if (s_button == "down")
			{
				go_tmp = (GameObject)UnityEngine.Object.Instantiate(go_downArrow, new Vector3(0, 3, f_distance), Quaternion.identity);
			}
			else if (s_button == "left")
			{
				go_tmp = (GameObject)UnityEngine.Object.Instantiate(go_leftArrow, new Vector3(0, 3, f_distance), Quaternion.identity);
			}
			else if (s_button == "right")
			{
				go_tmp = (GameObject)UnityEngine.Object.Instantiate(go_rightArrow, new Vector3(0, 3, f_distance), Quaternion.identity);
			}
			go_tmp.SendMessage("SetComboId", ai_comboIdx);
			o_tmp.Add(go_tmp);
			// Adding 1 makes the maximum reachable, since the integer Range excludes its upper
			// bound.
			i_distance = UnityEngine.Random.Range(i_buttonsMinDistance[RuntimeServices.NormalizeArrayIndex(i_buttonsMinDistance, checked(i_level - 1))], checked(i_buttonsMaxDistance[RuntimeServices.NormalizeArrayIndex(i_buttonsMaxDistance, i_level - 1)] + 1));
			for (int i = 0; i < i_distance; i = checked(i + 1))
			{
				go_tmp = (GameObject)UnityEngine.Object.Instantiate(go_nullArrow, new Vector3(0, 3, f_distance), Quaternion.identity);
				go_tmp.SendMessage("SetComboId", ai_comboIdx);
				o_tmp.Add(go_tmp);
			}
			i_comboButtons = checked(i_comboButtons - 1);
			if (i_comboButtons == 0)
			{
				i_distance = i_comboDistance[RuntimeServices.NormalizeArrayIndex(i_comboDistance, checked(i_level - 1))];
				for (int i = 0; i < i_distance; i = checked(i + 1))
				{
					go_tmp = (GameObject)UnityEngine.Object.Instantiate(go_nullArrow, new Vector3(0, 3, f_distance), Quaternion.identity);
					go_tmp.SendMessage("SetComboId", ai_comboIdx);
					o_tmp.Add(go_tmp);
				}
			}
		}
		// Places the slots back to back from f_distance, overriding the spawn position, and
		// parenting makes them scroll with this object.
		for (int i = 0; i < o_tmp.length; i = checked(i + 1))
		{
			GameObject go_button = (GameObject)o_tmp[i];
			Vector3 position = go_button.transform.position;
			position.z = f_distance;
			go_button.transform.position = position;
			go_button.transform.parent = transform;
			go_button.SendMessage("SetLength", f_buttonLength);
			f_distance += f_buttonLength;
		}
		o_combo = o_tmp;
		// On the last combo a TrainingEnd prefab for the current type is placed right after the
		// final slot.
		if (i_comboCounter == 0)
		{
			go_trainingEnd = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Training/TrainingEnd" + s_type));
			go_trainingEnd.transform.parent = transform;
			go_trainingEnd.transform.position = new Vector3(0, 0, f_distance);
			go_trainingEnd.transform.rotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Expects as_keyResult[0] to be the judgement and as_keyResult[1] the combo id of the key.
	/// </summary>
	public virtual void KeyResult(string[] as_keyResult)
	{
		go_training.SendMessage("IncKeyNumber");
		i_comboButtons = checked(i_comboButtons + 1);
		// A new combo id means the previous combo is over, and it counts as a success only if none
		// of its keys failed; this is skipped for the very first key.
		if (s_currentComboId != as_keyResult[1])
		{
			if (s_currentComboId != "Start")
			{
				if (b_comboOK)
				{
					go_training.SendMessage("IncSuccessCombo");
				}
				b_comboOK = true;
				s_comboAnim = GetComboAnim(s_type);
			}
			s_currentComboId = as_keyResult[1];
		}
		go_training.SendMessage("BonusCount", as_keyResult[0]);
		// Perfect and Good switch to the combo animation, but only the first key of the training
		// applies it directly.
		if (as_keyResult[0] == "Perfect")
		{
			go_training.SendMessage("IncSuccessKey", 3);
			if (i_comboButtons != 0)
			{
				s_currentAnim = s_comboAnim;
			}
			if (b_firstCombo)
			{
				SetAnim(s_currentAnim);
			}
		}
		else if (as_keyResult[0] == "Good")
		{
			go_training.SendMessage("IncSuccessKey", 4);
			if (i_comboButtons != 0)
			{
				s_currentAnim = s_comboAnim;
			}
			if (b_firstCombo)
			{
				SetAnim(s_currentAnim);
			}
		}
		else if (as_keyResult[0] == "Late")
		{
			go_training.SendMessage("IncSuccessKey", 5);
			// Failures show the wrong animation, mark the combo failed and disable its remaining
			// buttons. They also force the count to full, so the check below ends the combo at
			// once.
			IncMissedButton();
			if (s_type == "C")
			{
				s_currentAnim = s_wrongAnimC;
			}
			if (s_type == "D")
			{
				s_currentAnim = s_wrongAnimD;
			}
			b_comboOK = false;
			DisableComboButtons();
			i_comboButtons = i_comboButtonsNumber[RuntimeServices.NormalizeArrayIndex(i_comboButtonsNumber, checked(i_currentLevel - 1))];
		}
		else if (as_keyResult[0] == "Early")
		{
			go_training.SendMessage("IncSuccessKey", 0);
			IncMissedButton();
			if (s_type == "C")
			{
				s_currentAnim = s_wrongAnimC;
			}
			if (s_type == "D")
			{
				s_currentAnim = s_wrongAnimD;
			}
			b_comboOK = false;
			DisableComboButtons();
			i_comboButtons = i_comboButtonsNumber[RuntimeServices.NormalizeArrayIndex(i_comboButtonsNumber, checked(i_currentLevel - 1))];
		}
		else if (as_keyResult[0] == "Miss")
		{
			// Miss sends no IncSuccessKey, and Wrong below does not call IncMissedButton.
			IncMissedButton();
			if (s_type == "C")
			{
				s_currentAnim = s_wrongAnimC;
			}
			if (s_type == "D")
			{
				s_currentAnim = s_wrongAnimD;
			}
			b_comboOK = false;
			DisableComboButtons();
			i_comboButtons = i_comboButtonsNumber[RuntimeServices.NormalizeArrayIndex(i_comboButtonsNumber, checked(i_currentLevel - 1))];
		}
		else if (as_keyResult[0] == "Wrong")
		{
			go_training.SendMessage("IncSuccessKey", 6);
			if (s_type == "C")
			{
				s_currentAnim = s_wrongAnimC;
			}
			if (s_type == "D")
			{
				s_currentAnim = s_wrongAnimD;
			}
			b_comboOK = false;
			DisableComboButtons();
			i_comboButtons = i_comboButtonsNumber[RuntimeServices.NormalizeArrayIndex(i_comboButtonsNumber, checked(i_currentLevel - 1))];
		}
		// Example: with 3 arrows per combo, three Perfect keys bring the count to 3, and a Late on
		// the first key sets it to 3 directly. Either way the count resets, the base animation
		// returns only if the combo succeeded, and the next combo is spawned with id
		// i_comboCounter.
		if (i_comboButtons == i_comboButtonsNumber[RuntimeServices.NormalizeArrayIndex(i_comboButtonsNumber, checked(i_currentLevel - 1))])
		{
			i_comboButtons = 0;
			if (s_type == "C" && b_comboOK)
			{
				s_currentAnim = s_baseAnimsC[RuntimeServices.NormalizeArrayIndex(s_baseAnimsC, checked(i_level - 1))];
			}
			if (s_type == "D" && b_comboOK)
			{
				s_currentAnim = s_baseAnimsD[RuntimeServices.NormalizeArrayIndex(s_baseAnimsD, checked(i_level - 1))];
			}
			s_comboAnim = GetComboAnim(s_type);
			if (i_comboCounter > 0)
			{
				AddCombo(i_comboCounter);
			}
		}
		b_firstCombo = false;
	}

	public virtual void ApplyAnimation(string[] as_animations)
	{
		go_training.SendMessage("ApplyAnimation", as_animations, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The last combo never meets a new combo id, so its success is credited here before the
	/// training ends.
	/// </summary>
	public virtual void EndTraining()
	{
		if (b_comboOK)
		{
			go_training.SendMessage("IncSuccessCombo");
		}
		go_training.SendMessage("EndTraining", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Resetting f_distance makes the combo spawned right after a failure start 10 units ahead of
	/// the horse instead of after the disabled slots. Only non-null, active objects receive
	/// Disable.
	/// </summary>
	public virtual void DisableComboButtons()
	{
		f_distance = properties.g_horse.transform.position.z + 10;
		object go_tmp = default(object);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(o_combo);
		while (enumerator.MoveNext())
		{
			go_tmp = enumerator.Current;
			if (!RuntimeServices.EqualityOperator(go_tmp, null) && RuntimeServices.ToBool(RuntimeServices.GetProperty(go_tmp, "active")))
			{
				UnityScript.Lang.UnityRuntimeServices.Invoke(go_tmp, "SendMessage", new object[] { "Disable" }, typeof(MonoBehaviour));
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, go_tmp);
			}
		}
	}

	public virtual void IncMissedButton()
	{
		i_missedButton = checked(i_missedButton + 1);
	}

	public virtual void IncKeyNumber()
	{
		go_training.SendMessage("IncKeyNumber");
	}

	/// <summary>
	/// Picks a random entry from the combo array matching s_type and i_level; for a level outside 1
	/// to 5, or a type other than C or D, it returns null.
	/// </summary>
	public virtual string GetComboAnim(string as_type)
	{
		string s_anim = null;
		if (s_type == "C")
		{
			if (i_level == 1)
			{
				s_anim = s_comboAnimsC1[
					RuntimeServices.NormalizeArrayIndex(
						s_comboAnimsC1, 
						UnityEngine.Random.Range(0, s_comboAnimsC1.Length)
					)
				];
			}
			else if (i_level == 2)
			{
				s_anim = s_comboAnimsC2[RuntimeServices.NormalizeArrayIndex(s_comboAnimsC2, UnityEngine.Random.Range(0, s_comboAnimsC2.Length))];
			}
			else if (i_level == 3)
			{
				s_anim = s_comboAnimsC3[RuntimeServices.NormalizeArrayIndex(s_comboAnimsC3, UnityEngine.Random.Range(0, s_comboAnimsC3.Length))];
			}
			else if (i_level == 4)
			{
				s_anim = s_comboAnimsC4[RuntimeServices.NormalizeArrayIndex(s_comboAnimsC4, UnityEngine.Random.Range(0, s_comboAnimsC4.Length))];
			}
			else if (i_level == 5)
			{
				s_anim = s_comboAnimsC5[RuntimeServices.NormalizeArrayIndex(s_comboAnimsC5, UnityEngine.Random.Range(0, s_comboAnimsC5.Length))];
			}
		}
		if (s_type == "D")
		{
			if (i_level == 1)
			{
				s_anim = s_comboAnimsD1[RuntimeServices.NormalizeArrayIndex(s_comboAnimsD1, UnityEngine.Random.Range(0, s_comboAnimsD1.Length))];
			}
			else if (i_level == 2)
			{
				s_anim = s_comboAnimsD2[RuntimeServices.NormalizeArrayIndex(s_comboAnimsD2, UnityEngine.Random.Range(0, s_comboAnimsD2.Length))];
			}
			else if (i_level == 3)
			{
				s_anim = s_comboAnimsD3[RuntimeServices.NormalizeArrayIndex(s_comboAnimsD3, UnityEngine.Random.Range(0, s_comboAnimsD3.Length))];
			}
			else if (i_level == 4)
			{
				s_anim = s_comboAnimsD4[RuntimeServices.NormalizeArrayIndex(s_comboAnimsD4, UnityEngine.Random.Range(0, s_comboAnimsD4.Length))];
			}
			else if (i_level == 5)
			{
				s_anim = s_comboAnimsD5[RuntimeServices.NormalizeArrayIndex(s_comboAnimsD5, UnityEngine.Random.Range(0, s_comboAnimsD5.Length))];
			}
		}
		return s_anim;
	}

	/// <summary>
	/// Decodes clip,speed,fade: for example a,1.5,0.25 crossfades the horse to clip a over 0.25
	/// seconds and sets the static pull.f_speed to 1.5. Recording s_animSave stops Update from
	/// applying it again.
	/// </summary>
	public virtual void SetAnim(string as_anim)
	{
		string[] s_values = null;
		s_animSave = as_anim;
		s_values = as_anim.Split(',');

		properties.g_horse.animation.CrossFade(s_values[0],	ConvertFloat(s_values[2]));
		pull.f_speed = ConvertFloat(s_values[1]);
	}

	/// <summary>
	/// Parses the whole and fractional parts separately: 2.05 splits into 2 and 05, giving 2 + 5 /
	/// 10^2 = 2.05. Text without a dot is parsed as it is.
	/// </summary>
	public virtual float ConvertFloat(string as_string)
	{
		string[] s_parts = new string[]
		{
			string.Empty,
			string.Empty
		};
		int i_power = default(int);
		float f_result = default(float);
		s_parts = as_string.Split('.');
		if (s_parts.Length == 1)
		{
			f_result = UnityBuiltins.parseFloat(s_parts[0]);
		}
		else
		{
			f_result = UnityBuiltins.parseFloat(s_parts[0]);
			i_power = s_parts[1].Length;
			f_result += UnityBuiltins.parseFloat(s_parts[1]) / Mathf.Pow(10, i_power);
		}
		return f_result;
	}

	public virtual void Main()
	{
	}
}
