/*
 * Runs the crafting anvil: clicks open the shop or the tutorial, and each dropped ingredient name
 * is collected. The third ingredient starts a check against the profile's combinations. A match
 * hands the item level to the Mixing object and waits for its ArrowsEnd callback. A miss or a
 * failed mini-game plays the wrong effect and a warning. b_active blocks clicks from the check
 * until that outcome, and EmptyAnvil refunds any ingredients still held.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

[Serializable]
public class anvil : MonoBehaviour
{
	public GameObject go_horseShoe;
	public GameObject go_wrongParticle;
	public GameObject go_goodParticle;
	private GameObject prof;
	private profile properties;
	private GameObject go_shop;
	private bool b_shopActive = false;
	
	private ArrayList s_items = new ArrayList();
	
	private GameObject go_particle;
	
	private GameObject go_tutorial;
	private string s_tutorialText;
	
	private GameObject go_mixing;
	
	private bool b_active = true;
	
	private string s_itemName;
	
	public void Start()
	{
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		
		go_shop = GameObject.Find("Shop");
	    
	    go_tutorial = GameObject.Find("Tutorial");
	    
	    go_mixing = GameObject.Find("Mixing");
	    
	    s_tutorialText = dictionary.GetWord("M_AnvilTutorial", profile.language, 2)+";";
	    s_tutorialText = s_tutorialText+dictionary.GetWord("M_AnvilTutorial", profile.language, 3);
	}
	
	public void OnMouseDown()
	{
	    // Acts only while idle and no icon is held. With the tutorial on and the shop closed, the
	    // tutorial is shown first; otherwise the click toggles the shop.
	    if (b_active)
	    if (properties.o_currentIcon.icon == String.Empty)
	    {
	    	go_shop.SendMessage("SetIconPosition", true);
		    go_shop.SendMessage("Refresh", 1);
		    if((profile.b_tutorial)&&(!b_shopActive))
		    {
		        go_tutorial.SendMessage("InitTutorial", s_tutorialText);
		        go_tutorial.SendMessage("RegisterCaller", gameObject);
		    } else
		        ClickWithoutIcon();
		 } else
		    go_shop.SendMessage("SetIconPosition", false);
	}
	
	public void OnDisable()
	{
	    EmptyAnvil();
	}
	
	public void Init()
	{
		EmptyAnvil();
	}
	
	public void AddComponent(string as_itemName)
	{
	    s_items.Add(as_itemName);
		// The check starts only when the count reaches exactly three.
		if (s_items.Count == 3)
			StartCoroutine(StartHorseShoe());
	}
	
	public IEnumerator StartHorseShoe()
	{
		int li_itemLevel = 0;
		int i;
	
	    bool lb_result = true;
		
		b_active = false;
		
		ArrayList la_temp = new ArrayList();
		
		foreach (object s_temp in s_items)
		   la_temp.Add(s_temp);
		
		b_shopActive = false;
		go_shop.SendMessage("SetShop", false);
		
		for (i = 0; lb_result && i < properties.s_herbCombination.Length; i++)
		{
	 	   // Each entry holds three ingredient names, then the result item, comma separated.
	 	   // Contains makes the order irrelevant, so items c,a,b match entry a,b,c,X and give item
	 	   // X. lb_result turns false on the first match, which ends the loop.
	 	   string[] ls_herbs = properties.s_herbCombination[i].Split(","[0]); 
		   if ((la_temp.Contains(ls_herbs[0]))&&(la_temp.Contains(ls_herbs[1]))&&(la_temp.Contains(ls_herbs[2])))
		   {
		        lb_result = false;
		        s_itemName = ls_herbs[3];
		        li_itemLevel = int.Parse(properties.GetItemProperty(s_itemName, "level"));  
		   }
		}
		
		if (lb_result)
		{
		    // With no recipe, the ingredients are dropped without a refund, and clicks stay
		    // blocked until the effect ends.
		    s_items.Clear();
		    yield return StartCoroutine(WrongParticle());
		    go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2)+";"+dictionary.GetWord("M_Mixbad", profile.language, 3));
		    go_tutorial.SendMessage("ResetCaller");
		    b_active = true;
		} 
		else
		{
		    // mixing
		    go_mixing.SendMessage("StartArrows", li_itemLevel);
		    // Emission runs during the mini-game, and b_active stays false until ArrowsEnd reports
		    // its result.
		    go_goodParticle.particleEmitter.emit = true;
		
		}
		yield return null;
	}
	
	public IEnumerator ArrowsEnd(bool ab_result)
	{
	    if(ab_result)
	    {
			s_items.Clear();
			
			// On success the ingredients are consumed. The collider's center is raised to y 10
			// through reflection, whatever collider type is attached.
		        
			Collider lo_collider = collider;
			PropertyInfo lo_center = lo_collider.GetType().GetProperty("center");
			Vector3 lv_center = (Vector3)lo_center.GetValue(lo_collider, null);
			lv_center.y = 10;
			lo_center.SetValue(lo_collider, lv_center, null);
					
			go_goodParticle.audio.Play();
			go_goodParticle.particleEmitter.emit = false;
			go_horseShoe.SetActiveRecursively(true);
			go_horseShoe.SendMessage("ShoeReady", s_itemName);
			
			go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2)+";"+dictionary.GetWord("M_Mixsuccess", profile.language, 3));
		    go_tutorial.SendMessage("RegisterCaller", gameObject);
		    b_active = true;
		    s_itemName = String.Empty;
		} else
		{
	   	 	// On failure the ingredients are refunded before the wrong effect plays.
	   	 	EmptyAnvil();
	   	 	go_goodParticle.particleEmitter.emit = false;
	   	 	yield return StartCoroutine(WrongParticle());
		    go_tutorial.SendMessage("InitAttention", dictionary.GetWord("M_Attention", profile.language, 2)+";"+dictionary.GetWord("M_MixArrowBad", profile.language, 3));
		    go_tutorial.SendMessage("ResetCaller");
		    b_active = true;
		}
		yield return null;
	}
	
	public IEnumerator WrongParticle()
	{
		// Emits for two seconds; callers yield on this so the warnings follow the effect.
		go_wrongParticle.particleEmitter.emit = true;
		yield return new WaitForSeconds(2);
		go_wrongParticle.particleEmitter.emit = false;
		
		yield return null;
	}
	
	public void EmptyAnvil()
	{
		int li_money;
	
		foreach(object s_temp in s_items)
		{
		    // Each held ingredient returns its gold property to the shared money and goes back to
		    // the inventory. checked throws OverflowException rather than wrapping, and int.Parse
		    // throws on a non-numeric property.
		    li_money = int.Parse(properties.GetItemProperty((string)s_temp, "gold"));
		    profile.money = checked(profile.money + li_money);
		    properties.AddInventoryHerb((string)s_temp);
		}
		s_items.Clear();
	}
	
	public void ClickWithoutIcon()
	{
		// Toggles the shop; closing it also refunds whatever ingredients are on the anvil.
		if (!b_shopActive)
		{
			b_shopActive = true;
		    go_shop.SendMessage("SetShop", true);
			go_shop.SendMessage("Refresh", 1);
		} else
		{
			b_shopActive = false;
			go_shop.SendMessage("SetShop", false);
			EmptyAnvil();
		}
	}
	
	public void ItemFocusChanged()
	{
	    EmptyAnvil();
	    b_shopActive = false;
	    go_shop.SendMessage("SetShop", false);
	}
	
	public void ShopOff()
	{
	    ItemFocusChanged();
	}
	
	public void TutorialClose()
	{
	    ClickWithoutIcon();
	}
	
	public void AnswerOK()
	{
	    string s_tutorialText = null;
	    // Shows the shoe tutorial only when tutorials are on.
	    if(profile.b_tutorial)
	    {
	        s_tutorialText = dictionary.GetWord("M_ShoeTutorial", profile.language, 2)+";";
	        s_tutorialText = s_tutorialText+dictionary.GetWord("M_ShoeTutorial", profile.language, 3);     
	        go_tutorial.SendMessage("InitTutorial", s_tutorialText);
	        go_tutorial.SendMessage("ResetCaller");
        }
	}
}
