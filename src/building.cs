/*
 * Controls one clickable building in a village scene. Start reads the building type and a
 * one-digit level from the parent object's name. From these it picks a window id, a screen rect,
 * and the gold price of the next level. Clicks toggle a menu that OnGUI fades in and out. Enter
 * loads the building's level. Upgrade builds a question and sends it to the Tutorial object.
 * SetAnswer takes the yes or no reply, and a yes runs Upgrade, which swaps the parent for the
 * next-level prefab. While a question is pending, b_clickEnabled and b_tooltipEnabled stay false.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[System.Serializable]
public class building : MonoBehaviour
{

	private GameObject prof;
	private profile properties;

	private string buildingType;
	private int buildingLevel;

	private GameObject go_tutorial = null;
	private GameObject go_levelLoader;

	private bool b_gui = false;
	private int i_x, i_y;
	private float f_scale=0;
	private int i_windowID;
	
	private GameObject go_storyBook=null;
	private GUISkin skin;
	
	private GameObject go_select=null;
	
	private string s_tutorialText="Empty";
	
	private int i_upgradePrice;
	
	private bool b_menuArea=false;	//true=mouse pointer im buildingmenu
		
	private string s_label;
	private string s_enter;
	private string s_upgrade;
	
	private Rect r_menu;
	private string s_tooltip;
	private bool b_tooltipEnabled=true;
	
	private bool b_clickEnabled=true;
	
	/// <summary>
	/// Indexed by building level, so levels must lie in 0 to 5; index 3 gives "III.".
	/// </summary>
	private string[] s_romanNumbers;
	
    public void Start()
    {
		go_levelLoader=GameObject.Find("LevelLoader");
		
		prof=GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		
		go_tutorial=GameObject.Find("Tutorial");
		s_tutorialText="Empty";
		
		s_romanNumbers = new string[]{"0.","I.","II.","III.","IV.","V."};

		// The parent name is the type plus a single level digit, so "Stable3" gives the type
		// "Stable".
		buildingType=this.transform.parent.gameObject.name.Substring(0,this.transform.parent.gameObject.name.Length-1);
		
		s_enter=dictionary.GetWord("M_Enter",profile.language,2);
		s_upgrade=dictionary.GetWord("M_Upgrade",profile.language,2);

		s_label=dictionary.GetWord("M_"+buildingType,profile.language,2);
		// Takes the last character of the parent name as the level; a non-digit there makes
		// Int32.Parse throw.
		buildingLevel=Int32.Parse(this.transform.parent.gameObject.name.Substring(this.transform.parent.gameObject.name.Length-1,1));
		// For a level-3 stable this is the translated "T_Stable" text followed by " - III.".
		s_tooltip=dictionary.GetWord("T_"+buildingType,profile.language,2)+" - "+s_romanNumbers[buildingLevel];
		
		
		// Layout values are fractions of a 1280x800 screen. At 1920x1200 the Stable menu sits at
		// x=1177.5, y=205.5, and its size stays a fixed 287x185. An unknown type leaves window id
		// 0 and an empty rect.
		switch(buildingType)
		{
			case "Stable":
				i_windowID=6;
				r_menu=new Rect(Screen.width*(785f/1280),Screen.height*(137f/800),287,185);
				break;
			case "Gate":
				i_windowID=1;
				r_menu=new Rect(Screen.width*(250f/1280),Screen.height*(530f/800),287,185);
				break;
			case "Well":
				i_windowID=2;
				r_menu=new Rect(Screen.width*(495f/1280),Screen.height*(230f/800),287,185);
				break;
			case "Blacksmith":
				i_windowID=3;
				r_menu=new Rect(Screen.width*(490f/1280),Screen.height*(50f/800),287,185);
				break;
			case "Corral":
				i_windowID=4;
				r_menu=new Rect(Screen.width*(795f/1280),Screen.height*(380f/800),287,185);
				break;
			case "Granary":
				i_windowID=5;
				r_menu=new Rect(Screen.width*(105f/1280),Screen.height*(170f/800),287,185);
				break;
			case "InfoBuilding":
				i_windowID=7;
				r_menu=new Rect(Screen.width*(380f/1280),Screen.height*(330f/800),287,185);
				// The info building shows no level suffix in its tooltip.
				s_tooltip=dictionary.GetWord("T_"+buildingType,profile.language,2);
				break;
		}
		
		// After this, the parent name holds only the type. Code that reads it later no longer sees
		// the level.
		this.transform.parent.gameObject.name=buildingType;
		
		// A child whose name starts with "Select" is the hover highlight and is hidden until the
		// mouse enters. If several match, the last one wins.
		foreach(Transform tr_child in this.transform.parent)
		{
			if(tr_child.name.StartsWith("Select"))
			{
				go_select=tr_child.gameObject;
				go_select.active=false;
			}
		}	
		

		// At level 5 no next level exists, so the price stays 0. Otherwise the profile is asked
		// for the "gold" value of, for example, "Stable4".
		if(buildingLevel<5)
			i_upgradePrice=int.Parse(properties.GetItemProperty(buildingType+(buildingLevel+1),"gold"));

		skin=(GUISkin)Resources.Load("GUI/GUISkinBuilding");
		
	}

    public void Update()
    {

		// f_scale moves by 2 per second, so a fade takes about half a second. It is not clamped
		// and may end slightly past 1 or below 0.
		if(b_gui==true)
		{
			if(f_scale<1)
				f_scale+=2*Time.deltaTime;
		}else
		{
			if(f_scale>0)
				f_scale-=2*Time.deltaTime;
		}
	}
	
    public void OnGUI()
	{
		Rect r_buildingMenu=new Rect();
		
		// Drawing continues while the menu fades out, until f_scale drops to 0 or below.
		if(f_scale>0)
		{
			GUI.skin=skin;
			r_buildingMenu=r_menu;
			
			// The menu's opacity follows f_scale.
			Color c_gui=GUI.color;
			c_gui.a=f_scale;
			GUI.color=c_gui;
			
			GUI2.Window(i_windowID,r_buildingMenu,WindowFunction,string.Empty,"windowEmpty");
			
			// b_menuArea becomes true once the pointer has been inside the window. The menu closes
			// only when the pointer leaves after having entered.
			if(!r_buildingMenu.Contains(Event.current.mousePosition) && b_menuArea==true)
				this.SetGUI(false);
			
			if(r_buildingMenu.Contains(Event.current.mousePosition) && b_menuArea==false)
				b_menuArea=true;
		}
	}
	
	public void OnMouseDown()
	{
		if(profile.b_ready==true && b_clickEnabled==true)
		{
			
			i_x=(int)Input.mousePosition.x;
			// Converts the bottom-left screen origin of Input to the top-left origin used by GUI.
			i_y=(int)(Screen.height-Input.mousePosition.y);
			
			profile.PlayAudioClip("Button",this.transform.position,profile.f_soundVolume);
			
			if(profile.b_tutorial==true)
				mouseCursor.SetTooltip(false,string.Empty);
			
			if(profile.b_tutorial==false)
				ShowBuildingMenu();
			else
			{
				// profile.s_tutorialText is shared by all buildings. The first click here shows
				// this building's tutorial, and the next click opens the menu. A click on another
				// building in between replaces the shared text, so the tutorial shows here again.
				if(profile.s_tutorialText!=s_tutorialText)
				{
					// Broadcasting from the great-grandparent sends SetGUI(false) to every
					// building, closing any open menu.
					this.transform.parent.parent.parent.gameObject.BroadcastMessage("SetGUI",false);
					// The tutorial text has the form "title;body".
					s_tutorialText=dictionary.GetWord("M_"+buildingType,profile.language,2)+";";
					s_tutorialText=s_tutorialText+dictionary.GetWord("M_"+buildingType+"Tutorial",profile.language,3);
					profile.s_tutorialText=s_tutorialText;
					go_tutorial.SendMessage("InitTutorial",s_tutorialText);
					go_tutorial.SendMessage("RegisterCaller",this.gameObject);
				}else
					ShowBuildingMenu();
			}
		}
	}
	
	public void OnMouseEnter()
	{
		if(go_select!=null)
		{
			go_select.active=true;
		}	
		
		if(profile.b_tutorial==true && b_tooltipEnabled==true)
			mouseCursor.SetTooltip(true,s_tooltip);
	}
	
	public void OnMouseExit()
	{
		if(go_select!=null)
		{
			go_select.active=false;
		}	
		
		if(profile.b_tutorial==true)
			mouseCursor.SetTooltip(false,string.Empty);
	}
	
	/// <summary>
	/// Draws the menu buttons only when profile.b_hiRes is set. The Well shows only Upgrade,
	/// InfoBuilding shows only Enter, and the other types show both. Rects are local to the 287x185
	/// window.
	/// </summary>
	public void  WindowFunction(int windowID){
		
		if(profile.b_hiRes==true)
		{
			GUI.Box(new Rect(0,25,287,160),string.Empty,"boxGreen");
			GUI.Label(new Rect(55,0,180,60),s_label,"label20YellowCenterFrame");
			
			if(buildingType=="Well" || buildingType=="InfoBuilding")
			{
				if(buildingType=="Well")
				{
					if(GUI.Button(new Rect(93,50,100,100),string.Empty,"buttonUpgrade"))
						StartCoroutine(UpgradeBuilding());
					GUI.Label(new Rect(93,140,100,20),s_upgrade,"label20YellowCenter");
				}
				
				if(buildingType=="InfoBuilding")
				{
					if(GUI.Button(new Rect(87,50,100,100),string.Empty,"buttonEnter"))
						StartCoroutine(EnterBuilding(true));
					GUI.Label(new Rect(93,140,100,20),s_enter,"label20YellowCenter");
				}

			}else
			{
				if(GUI.Button(new Rect(30,50,100,100),string.Empty,"buttonEnter"))
					StartCoroutine(EnterBuilding(true));
				GUI.Label(new Rect(35,140,100,20),s_enter,"label20YellowCenter");
				
				if(GUI.Button(new Rect(153,50,100,100),string.Empty,"buttonUpgrade"))
					StartCoroutine(UpgradeBuilding());
				GUI.Label(new Rect(153,140,100,20),s_upgrade,"label20YellowCenter");
				
			}
			
		}
		
	}
	
	public void ShowBuildingMenu()
	{
		// Toggles the menu. When opening, the broadcast also reaches this component and resets
		// b_gui, so it is set back to true afterwards.
		b_gui=!b_gui;

		if(b_gui==true)
		{
			this.transform.parent.parent.parent.gameObject.BroadcastMessage("SetGUI",false);	//Alle anderen Menüs schließen
			b_gui=true;
		}
	}
	
	/// <summary>
	/// Waits for the click sound to finish, then closes the menu. InfoBuilding gets ShowInfo; any
	/// other type loads the level named after it and records it in profile.currentBuilding.
	/// Tooltips stay off afterwards.
	/// </summary>
	public IEnumerator EnterBuilding(bool ab_sound)
	{
		float f_waitTime=0;
		
		b_tooltipEnabled=false;
		
		if(profile.b_tutorial==true)
			mouseCursor.SetTooltip(false,string.Empty);
			
		if(ab_sound==true)
		{
			f_waitTime=profile.PlayAudioClip("Button",this.transform.position,profile.f_soundVolume);
			yield return new WaitForSeconds(f_waitTime);
		}
		b_gui=false;
		
		if(buildingType=="InfoBuilding")
			this.gameObject.SendMessage("ShowInfo",SendMessageOptions.DontRequireReceiver);
		
		if(buildingType!="InfoBuilding")
		{
			go_levelLoader.SendMessage("LoadLevelName",buildingType);
			profile.currentBuilding=buildingType;
		}
		yield break;
	}
	
	/// <summary>
	/// Blocks clicks and tooltips, then waits for the click sound. It then sends the Tutorial
	/// object either an upgrade question or an attention message.
	/// </summary>
	public IEnumerator UpgradeBuilding()
	{
		float f_waitTime=0;
		
		b_tooltipEnabled=false;
		b_clickEnabled=false;
		
		if(profile.b_tutorial==true)
			mouseCursor.SetTooltip(false,string.Empty);
		
		f_waitTime=profile.PlayAudioClip("Button",this.transform.position,profile.f_soundVolume);
		yield return new WaitForSeconds(f_waitTime);
		
		b_gui=false;
		string s_question=null;
		
		if(profile.money>=i_upgradePrice && buildingLevel<5)
		{
			// The question is a ';'-joined list: type, next level, name, title, info, price with
			// the gold word, question, and level word. For a level-2 stable costing 300 it starts
			// "Stable;3;".
			s_question=buildingType+";";
			s_question=s_question+(buildingLevel+1)+";";
			s_question=s_question+dictionary.GetWord("M_"+buildingType,profile.language,2)+";";
			s_question=s_question+dictionary.GetWord("M_UpgradeTitle",profile.language,2)+";";
			s_question=s_question+dictionary.GetWord("M_"+buildingType+"UpgradeInfo"+(buildingLevel+1),profile.language,3)+";";
			s_question=s_question+i_upgradePrice+" "+dictionary.GetWord("M_Gold",profile.language,2)+";";
			s_question=s_question+dictionary.GetWord("M_UpgradeQuestion",profile.language,3)+";";
			s_question=s_question+dictionary.GetWord("M_Level",profile.language,2);
			
			go_tutorial.SendMessage("InitUpgrade",s_question);
			go_tutorial.SendMessage("RegisterCaller",this.gameObject);
			
		}else
		{
			// Below level 5 the message is "not enough money"; at level 5 it says the building is
			// finished. Both cases restore clicks and tooltips, because no answer will come.
			if(buildingLevel<5)
			{
				s_question=dictionary.GetWord("M_Attention",profile.language,2)+";";
				s_question=s_question+dictionary.GetWord("M_NotEnoughMoneyUpgrade1",profile.language,3);
				s_question=s_question+"\n"+dictionary.GetWord("M_NotEnoughMoneyUpgrade2",profile.language,3);
				s_question=s_question+" "+i_upgradePrice+" "+dictionary.GetWord("M_NotEnoughMoneyUpgrade3",profile.language,3);
				go_tutorial.SendMessage("InitAttention",s_question);
			}
			if(buildingLevel==5)
				go_tutorial.SendMessage("InitAttention",dictionary.GetWord("M_Attention",profile.language,2)+";"+dictionary.GetWord("M_BuildingReady",profile.language,3));
				
		
			b_tooltipEnabled=true;
			b_clickEnabled=true;
		}
	}
	
	/// <summary>
	/// Money and level are checked again here, since they may have changed while the question was
	/// open. Each type raises its own level counter in the profile. Stable also refills the
	/// inventory, Well adds a box, and Granary adds the herbs Herb01 to Herb09.
	/// </summary>
	public IEnumerator Upgrade()
	{
		GameObject goBuilding=null;
		GameObject goUpgradeFX=null;
		
		UnityScript.Lang.Array goParticles=new UnityScript.Lang.Array();
		int i_new;
		
		if(profile.money>=i_upgradePrice && buildingLevel<5)
		{
			i_new=buildingLevel+1;
			
			switch(buildingType)
			{
				case "Stable":
					properties.stableLevel++;
					properties.FillInventory("Stable");
					goBuilding=GameObject.Find("stable");
					break;
				case "Gate":
					properties.gateLevel++;
					goBuilding=GameObject.Find("gate");
					break;
				case "Well":
					properties.wellLevel++;
					properties.i_boxNumber++;
					goBuilding=GameObject.Find("well");
					break;
				case "Blacksmith":
					properties.blacksmithLevel++;
					goBuilding=GameObject.Find("blacksmith");
					break;
				case "Corral":
					properties.corralLevel++;
					goBuilding=GameObject.Find("corral");
					break;
				case "Granary":
					properties.granaryLevel++;
					
					for(int i=1;i<10;i++)
						properties.AddInventoryHerb("Herb0"+i);
					goBuilding=GameObject.Find("granary");
					break;
			
			}
			
			// Charges the price by passing it as a negative amount.
			profile.ModifyMoney(i_upgradePrice*-1);
			
			// Under the building's scene object, the child "BuildingUpgradeFX" plays its sound and
			// turns on every particle emitter below it. The emitters are collected so they can be
			// stopped after 4 seconds.
			foreach(Transform hFX in goBuilding.transform)
			{
				if(hFX.name=="BuildingUpgradeFX")
				{
					goUpgradeFX=hFX.gameObject;
					
					goUpgradeFX.audio.Play();
					foreach(Transform hParticle in goUpgradeFX.transform)
					{
						goParticles.Add(hParticle);
						hParticle.particleEmitter.emit=true;
					}
				}
			}
						
			yield return new WaitForSeconds(4);
			
			foreach(Transform hParticle in goParticles)
				hParticle.particleEmitter.emit=false;
			
			// Destroying the parent also removes this component. The new prefab is named, for
			// example, "Stable3", so its own Start parses the raised level again.
			Destroy(this.transform.parent.gameObject);
			
			GameObject neuesGebäude=(GameObject)Instantiate(Resources.Load("Buildings/"+buildingType+i_new));
			neuesGebäude.name=buildingType+i_new;
			neuesGebäude.transform.parent=goBuilding.transform;
			neuesGebäude.transform.localPosition=new Vector3(0,0,0);
			neuesGebäude.transform.localRotation=Quaternion.identity;
			
		}
		yield break;
	}
	
	/// <summary>
	/// Receives the reply to the upgrade question. A no re-enables clicks and tooltips.
	/// </summary>
	public void SetAnswer(bool ab_answer)
	{
		if(ab_answer==true)
			StartCoroutine(Upgrade());
		else
		{
			b_clickEnabled=true;
			b_tooltipEnabled=true;
		}
	}
	
	/// <summary>
	/// Takes an object because BroadcastMessage passes the bool boxed; any other type would fail
	/// the cast. Clearing b_menuArea makes the close-on-leave check wait for the pointer to enter
	/// again.
	/// </summary>
	public void SetGUI(object ab_value)
	{
		this.b_gui=((bool)ab_value);
		b_menuArea=false;
	}
	
	public void TutorialClose()
	{
		this.ShowBuildingMenu();
	}
}
