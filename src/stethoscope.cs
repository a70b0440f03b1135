/*
 * Diagnoses the horse in the current box and offers to sell medicine for its illness. AnalyzeHorse
 * reads the horse record and, through the Tutorial object, shows either a healthy message, a
 * warning, or a yes/no offer with the price. It registers this object as the caller each time.
 * SetAnswer takes the choice: on yes it pays the price and sends the illness to the medicine
 * object, and on no it restores the scanner cursor.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class stethoscope : MonoBehaviour
{
	GameObject go_tutorial;
	
	GameObject prof;
	profile properties;
	
	UnityScript.Lang.Array s_horseProperties = new UnityScript.Lang.Array();
	
	int i_price;
	string s_illness;
	public GameObject go_medicine;
	public AudioClip ac_ill;
	
	public void Start (){
		prof = GameObject.Find("profile");
		properties = (profile) prof.GetComponent(typeof(profile));
		go_tutorial = GameObject.Find("Tutorial");
	}
	

	public void OnMouseDown (){
		mouseCursor.SetCursor("DefaultCursor_icon");
		properties.o_currentIcon.Clear();
	}
	

	public IEnumerator AnalyzeHorse (){
		int i_level;
		string s_goldPart;
		string s_text;
		// Field 8 names an item whose level and illness are looked up, and an empty field 8 is
		// treated as a healthy horse. The ill branch also needs field 9 to be -1.
		s_horseProperties = profile.horsesProperties[ properties.boxIdx ].Split(new char[]{","[0]});
		mouseCursor.SetCursor("DefaultCursor_icon");
		if ((string) s_horseProperties[8] == string.Empty)
		{
			go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_HealthyHorse", profile.language, 3) );
			go_tutorial.SendMessage("RegisterCaller", gameObject);
		}
		if ((string) s_horseProperties[8] != string.Empty && (string) s_horseProperties[9] == "-1")
		{
			AudioSource.PlayClipAtPoint(ac_ill, new Vector3(0, 0, 0));
			i_level = int.Parse( properties.GetItemProperty((string) s_horseProperties[8], "level") );
			// A diagnosis needs the item's level to be no higher than the granary level. The offer
			// needs strictly more money than the price, so money equal to the price gets the
			// not-enough-money warning.
			if (i_level <= properties.granaryLevel)
			{
				s_illness = properties.GetItemProperty((string) s_horseProperties[8], "illness");
				s_goldPart = properties.GetItemProperty(s_illness, "gold");
				i_price = int.Parse( s_goldPart );
				if (profile.money > i_price)
				{
					s_text = dictionary.GetWord("M_IllHorseAnalyzed1", profile.language, 3) + " " + s_goldPart;
					s_text += " " + dictionary.GetWord("M_IllHorseAnalyzed2", profile.language, 3);
					s_text += "\n" + dictionary.GetWord("M_IllHorseAnalyzed3", profile.language, 3);
					s_text = dictionary.GetWord("M_" + s_horseProperties[8], profile.language, 3) + "\n" + s_text; // names the illness
					go_tutorial.SendMessage("InitYesNo", s_text);
					go_tutorial.SendMessage("RegisterCaller", gameObject);
				}
				else
				{
					go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_NotEnoughMoney", profile.language, 3) );
					go_tutorial.SendMessage("RegisterCaller", gameObject);
				}
			}
			else
			{
				go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2) + ";" + dictionary.GetWord("M_IllHorseNotAnalyzed", profile.language, 3) );
				go_tutorial.SendMessage("RegisterCaller", gameObject);
			}
		}
		// The stethoscope's own sound plays for one second whichever branch ran.
		audio.Play();
yield return new WaitForSeconds(1);
		audio.Stop();
	}
	

	public void SetAnswer (bool ab_value){
		if (ab_value)
		{
			profile.ModifyMoney(i_price * -1);
			go_medicine.SendMessage("MedicineReady", s_illness, SendMessageOptions.DontRequireReceiver);
			renderer.enabled = true;
		}
		else mouseCursor.SetCursor("Scanner_icon_c");
	}
	

	public void AnswerOK (){
		mouseCursor.SetCursor("Scanner_icon_c");
	}
	

	public void ItemFocusChanged (){
		renderer.enabled = true;
	}
	

	public void PutDownItem (){
		mouseCursor.SetCursor("DefaultCursor_icon");
		properties.o_currentIcon.Clear();
		renderer.enabled = true;
	}
}
