/*
 * Drives one horse model in the stable: on start it reads the horse's comma-separated record from
 * the shared profile, puts HeadPose clips on a high layer limited to the neck, and, once per
 * session flag, attaches animation events that call back into the sound and wing methods. Idling
 * is a self-rescheduling loop in which Play2 takes a queued name from SetNextAnim or a weighted
 * random pick from SelectAnim, cross-fades to it, and re-invokes itself after the clip length.
 * Update re-reads the record every second to start or stop the healing effect and turns the head
 * toward the mouse during Idle1. Touch and drag messages from care tools and shop icons raise
 * relax and mood in the record, move a particle effect and queue reactions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class horse : MonoBehaviour
{
	private GameObject prof;
	private profile properties;
	public float f_value = 0;
	/// <summary>
	/// Empty until Start splits the record; fields used here by index are [0] kind ("Horse" or
	/// "Colt"), [1] compared with "Superhorse02", [8] non-empty while sick, [9] an integer read for
	/// healing, [13] relax, [14] mood and [26] a colt texture name.
	/// </summary>
	private string[] s_horseProperties = new string[]{};
	private GameObject go_mesh;
	private string[] s_idles = new string[]{"Idle1", "Idle2", "Idle3", "Idle4", "IdleEat1", "IdleDrink1"};
	private string[] s_groundIdles = new string[]{"IdleGround1", "IdleGround2", "IdleGround3"};
	/// <summary>
	/// Percentage weights that sum to 100, with each index matching s_idles, or s_groundIdles while
	/// a colt is lying down.
	/// </summary>
	private int[] i_animChance;
	/// <summary>
	/// b_coltDown is true while a colt lies down; b_coltStand becomes true only after Play2 has
	/// moved on from IdleGetUp1.
	/// </summary>
	private bool b_coltDown = false;
	private bool b_coltStand = false;
	private string s_animation;
	private string s_animationOld;
	/// <summary>
	/// One-slot queue: SetNextAnim fills it only while empty, so the first request wins until Play2
	/// consumes it.
	/// </summary>
	private string s_animationNext = string.Empty;
	private bool b_idle = true;
	private int i_headPoseIdx;
	/// <summary>
	/// Accumulates frame time so Update polls the record once per second.
	/// </summary>
	private float f_deltaTime;
	private bool b_shopActive = false;
	/// <summary>
	/// 0.01 for normal idle switches; care, kick and head-pose paths raise it to 0.5, and Play2
	/// drops it back unless Kick1 was chosen.
	/// </summary>
	private float f_crossFadeTime;
	private AnimationState headPose1;
	private Transform tr_neck;
	private bool b_idleSick = false;
	//**API+
	private GameObject go_careingParticle;
	private GameObject go_camera;
	private GameObject go_healingParticle;
	private bool b_healing = false;
	private int i_careingAnimID;
	private bool b_badCareing = false;
	/// <summary>
	/// Set by FollowMouse once a head pose plays, so Play2 uses a slower fade when leaving Idle1
	/// with the head turned.
	/// </summary>
	private bool b_headPositioned = false;
	//**API-
	//**Legs care+
	private int i_legId; //0-3
	/// <summary>
	/// Last non-negative leg id passed to SetLegID.
	/// </summary>
	private int i_oldLegId;
	/// <summary>
	/// Gate that keeps more than one SetNextLegID coroutine from being pending during a drag.
	/// </summary>
	private bool b_nextLegCareing = true;
	/// <summary>
	/// Remaining leg ids for the current round; GetNextLegID refills it with 2, 3, 1, 0 when empty.
	/// </summary>
	private ArrayList i_legCareingOrder = new ArrayList();
	//**Legs care-
	private GameObject go_horseSelect;
	
  public void Start()
  {
		prof = GameObject.Find("profile");
		// properties is only assigned when a "profile" object exists.
		if (prof != null) properties = (profile)prof.GetComponent(typeof(profile));
		go_horseSelect = GameObject.Find("HorseSelect");

		go_mesh = GameObject.Find ("HorseMesh");
		
		// The idle loop is off in any building whose name starts with "Training".
		b_idle = !profile.currentBuilding.StartsWith("Training");
		
		f_crossFadeTime = 0.01f;
		
		tr_neck = GameObject.Find("Neck").transform;
		
		animation.wrapMode = WrapMode.Loop;
		
    	// Body clips go on layer 1 and HeadPose clips on layer 100 with the neck as mixing
    	// transform, so a head pose overrides only the neck and its children while the body clip
    	// keeps playing.
    	foreach (AnimationState as_item in animation)
    	{	
    		if (!as_item.name.StartsWith("HeadPose"))
    		{
    			as_item.layer = 1;
    		}
    		if (as_item.name.StartsWith("HeadPose"))
    		{
    			as_item.layer = 100;
    			as_item.AddMixingTransform(tr_neck);
    		}
    	}
		
		// ClampForever holds the last kick frame until Play2 fades to the next clip.
		animation["Kick1"].wrapMode = WrapMode.ClampForever;

		//HORSE EVENTS
		if (profile.horsesProperties[properties.boxIdx] != string.Empty)
		{
			s_horseProperties = profile.horsesProperties[properties.boxIdx].Split(","[0]);
			// The static flag stops a later Start from adding the same events to these clips a
			// second time, which would fire each handler twice.
			if (!profile.b_horseAnimationsSetUp && s_horseProperties[0] == "Horse")
			{
				profile.b_horseAnimationsSetUp = true;
				
				AnimationEvent o_eventK = new AnimationEvent();
				o_eventK.time = 0.5f;
				o_eventK.functionName = "KickSound";
				animation["Kick1"].clip.AddEvent(o_eventK);

				if (s_horseProperties[0] == "Horse")
				{
					AnimationEvent o_eventD = new AnimationEvent();
					o_eventD.time = 0.5f;
					o_eventD.functionName = "DrinkSound";
					animation["IdleDrink1"].clip.AddEvent(o_eventD);	

					AnimationEvent o_eventEa = new AnimationEvent();
					o_eventEa.time = 0.5f;
					o_eventEa.functionName = "EatSound";
					animation["IdleEat1"].clip.AddEvent(o_eventEa);	
					
					AnimationEvent o_eventPU = new AnimationEvent();
					o_eventPU.time = 0.15f;
					o_eventPU.functionName = "UpSound";
					animation["PullUp1"].clip.AddEvent(o_eventPU);	

					AnimationEvent o_eventI2 = new AnimationEvent();
					o_eventI2.time = 0.5f;
					o_eventI2.functionName = "IdleSound";
					animation["Idle2"].clip.AddEvent(o_eventI2);	

					AnimationEvent o_eventI3 = new AnimationEvent();
					o_eventI3.time = 0.5f;
					o_eventI3.functionName = "IdleSound";
					animation["Idle3"].clip.AddEvent(o_eventI3);	

					AnimationEvent o_eventI4 = new AnimationEvent();
					o_eventI4.time = 0.5f;
					o_eventI4.functionName = "IdleSound";
					animation["Idle4"].clip.AddEvent(o_eventI4);	
					
					// Wing events are added only for this superhorse type; each handler broadcasts
					// a fixed clip name to child objects.
					if (s_horseProperties[1] == "Superhorse02")
					{
						AnimationEvent o_eventANG = new AnimationEvent();
						o_eventANG.time = 0.1f;
						o_eventANG.functionName = "PegazusWingAnimationCanter";
						o_eventANG.stringParameter = "Canter1";
						animation["Canter1"].clip.AddEvent(o_eventANG);

						AnimationEvent o_eventANJ = new AnimationEvent();
						o_eventANJ.time = 0.1f;
						o_eventANJ.functionName = "PegazusWingAnimationJump";
						o_eventANJ.stringParameter = "Jump1";
						animation["Jump1"].clip.AddEvent(o_eventANJ);
						animation["Jump2"].clip.AddEvent(o_eventANJ);
						animation["Jump3"].clip.AddEvent(o_eventANJ);
						
						AnimationEvent o_eventANW = new AnimationEvent();
						o_eventANW.time = 0.1f;
						o_eventANW.functionName = "PegazusWingAnimationWalk";
						o_eventANW.stringParameter = "Walk1";
						animation["Walk1"].clip.AddEvent(o_eventANW);	
						animation["WalkFun1"].clip.AddEvent(o_eventANW);	
						animation["WalkFun2"].clip.AddEvent(o_eventANW);	
						
						AnimationEvent o_eventANI = new AnimationEvent();
						o_eventANI.time = 0.1f;
						o_eventANI.functionName = "PegazusWingAnimationIdle";
						o_eventANI.stringParameter = "Idle";
						// The idle wing event is attached to every non-flying clip so the wings
						// settle whenever the body returns to ground motions.
						animation["Amble1"].clip.AddEvent(o_eventANI);
						animation["AmbleBad1"].clip.AddEvent(o_eventANI);
						animation["Gallop1"].clip.AddEvent(o_eventANI);
						animation["Idle1"].clip.AddEvent(o_eventANI);
						animation["Idle2"].clip.AddEvent(o_eventANI);
						animation["Idle3"].clip.AddEvent(o_eventANI);
						animation["Idle4"].clip.AddEvent(o_eventANI);
						animation["IdleDrink1"].clip.AddEvent(o_eventANI);
						animation["IdleEat1"].clip.AddEvent(o_eventANI);
						animation["IdleSick1"].clip.AddEvent(o_eventANI);
						animation["Kick1"].clip.AddEvent(o_eventANI);
						animation["Pull1"].clip.AddEvent(o_eventANI);
						animation["PullBad1"].clip.AddEvent(o_eventANI);
						animation["PullBadIdle1"].clip.AddEvent(o_eventANI);
						animation["PullUp1"].clip.AddEvent(o_eventANI);
						animation["Trot1"].clip.AddEvent(o_eventANI);
					}
				}
			}
		}
				
		// A colt starts lying down and picks among the three ground idles at 45/45/10 percent.
		if (s_horseProperties.Length > 0 && s_horseProperties[0] == "Colt")
		{
			b_coltDown = true;
			b_coltStand = false;
			i_animChance = new int[]{45, 45, 10};
			animation["IdleGetUp1"].wrapMode = WrapMode.Once;
		}
		else
		{
			// These clips play once and stop instead of looping, so Play2 moves on when they end.
			animation["PullUp1"].wrapMode = WrapMode.Once;
			animation["IdleDrink1"].wrapMode = WrapMode.Once;
			animation["IdleEat1"].wrapMode = WrapMode.Once;
			
			// Both cases give the same weights: 50 percent Idle1, 17/17/16 for Idle2 to Idle4, and
			// zero for eating and drinking, which then play only when queued through SetNextAnim.
			switch (profile.currentBuilding)
			{
				case "Stable":
				i_animChance = new int[]{50, 17, 17, 16, 0, 0};
				break;
				default:
				i_animChance = new int[]{50, 17, 17, 16, 0, 0};
				break;
			}
		}
		
		//****Stable context scripts begin
		if (profile.currentBuilding == "Stable")
		{
			// A healthy horse starts the idle loop at once; a sick one just plays IdleSick1 and
			// the loop is not scheduled here.
			if (s_horseProperties[8] == string.Empty) Play2(); else animation.Play("IdleSick1");
			
			//**API+
			go_careingParticle = (GameObject) Instantiate(Resources.Load("ParticleFX/HorseCareingFX"));
			// Re-parents the instantiated effect under the horse when it has children; the next
			// loop then leaves go_careingParticle pointing at its last child, which is the emitter
			// moved and toggled during drags.
			foreach(Transform tr_item in go_careingParticle.transform) go_careingParticle.transform.parent = transform;
			foreach(Transform tr_item in go_careingParticle.transform) go_careingParticle = tr_item.gameObject;
			go_careingParticle.particleEmitter.emit = false;
			
			go_camera = GameObject.Find("Main Camera");
			//**API-
		}//****Stable context scripts end
  }
  
  public void Update()
  {
  	if (b_idle)
  	{
	  	f_deltaTime += Time.deltaTime;
	  	// Every full second the counter resets and the record is split again so changes written
	  	// elsewhere show up.
	  	if (f_deltaTime >= 1)
	  	{
	  		f_deltaTime = 0;
	  		s_horseProperties = profile.horsesProperties[properties.boxIdx].Split(","[0]);
	  		
	  		//**API+
	  		//Healing start
	  		if (!b_healing && s_horseProperties[8] != string.Empty)
			{
				// Healing starts while the horse is sick and field [9] is above zero.
				if (System.Int32.Parse(s_horseProperties[9]) > 0) HealingStart();
			}
										
	  		//Healing ended
			if (b_healing && s_horseProperties[8] == string.Empty && System.Int32.Parse(s_horseProperties[9]) == 0)
			{
				HealingEnd();
			}
			//**API-
	  	}
	  	// Head tracking runs only while the current clip is Idle1, the horse is healthy and no
	  	// shop is open.
	  	if (s_animation == "Idle1" && s_animationOld == "Idle1" && s_horseProperties[8] == string.Empty && !b_shopActive) FollowMouse();
	}
  }

	public void KickSound()
	{
	}
	public void DrinkSound()
	{	
		PlaySound("Drink1");
	}
	public void EatSound()
	{
		PlaySound("Eat1");
	}
	public void UpSound()
	{
		PlaySound("Nyihaha1");
	}
	public void IdleSound()
	{
		// The integer Random.Range excludes its upper bound, so this picks a sound from Idle1 to
		// Idle8.
		PlaySound("Idle"+Random.Range(1, 9));
	}
	
	//**API+
	public void PegazusWingAnimationCanter()
	{
		gameObject.BroadcastMessage("SetPegazusWingAnimation", "Canter1", SendMessageOptions.DontRequireReceiver);
	}
	public void PegazusWingAnimationJump()
	{
		gameObject.BroadcastMessage("SetPegazusWingAnimation", "Jump1", SendMessageOptions.DontRequireReceiver);
	}
	public void PegazusWingAnimationWalk()
	{
		gameObject.BroadcastMessage("SetPegazusWingAnimation", "Walk1", SendMessageOptions.DontRequireReceiver);
	}
	
	public void PegazusWingAnimationIdle()
	{
		// Picks Idle1, Idle2 or Idle3 for the wings.
		var s_idleVar = "Idle"+Random.Range(1, 4);
		gameObject.BroadcastMessage("SetPegazusWingAnimation", s_idleVar, SendMessageOptions.DontRequireReceiver);
	}
	
	//****
	public IEnumerator SetHorseMaterial(string as_gene)
    {
        // Waits a quarter second before reading the profile and mesh objects.
        yield return new WaitForSeconds(0.25f);
        
        prof = GameObject.Find ("profile");
        properties = (profile)prof.GetComponent(typeof(profile));
        s_horseProperties = profile.horsesProperties[properties.boxIdx].Split(","[0]);
        if (prof!=null)
		{
			// The gene string gives gender at [0] and caste at [1]; the caste is mapped to a
			// superhorse id through the profile's gene data.
			var gene = as_gene.Split(","[0]);
			var s_gender = gene[0];
			var caste = gene[1];
			var s_horse = properties.GetGeneData(caste, "Superhorse");
			go_mesh = GameObject.Find ("HorseMesh");
			if (s_gender == "Horse")
			{
				var s_meshName = string.Empty;
				var s_furMaterial = string.Empty;
				var s_prefabID = string.Empty;

				// Maps the superhorse id to a child mesh name prefix, a fur material and a prefab
				// letter.
				switch (s_horse)
				{
					case "Superhorse01":
					s_meshName = "SuperHorse_Unicornis";
					s_furMaterial = "SH05_Unicornis_Fur_mat";
					s_prefabID = "F";
					break;
					case "Superhorse02":
					s_meshName = "SuperHorse_Pegazus";
					s_furMaterial = "SH04_Pegazus_Fur_mat";
					s_prefabID = "E";
					break;
					case "Superhorse03":
					s_meshName = "SuperHorse_IceSteed";
					s_furMaterial = "SH03_Ice_Fur_mat";
					s_prefabID = "D";
					break;
					case "Superhorse04":
					s_meshName = "SuperHorse_FireSteed";
					s_furMaterial = "SH02_Fire_Fur_mat";
					s_prefabID = "C";
					break;
					case "Superhorse05":
					s_meshName = "SuperHorse_DemonSteed";
					s_furMaterial = "SH01_Demon_Fur_mat";
					s_prefabID = "B";
					break;
				}
				//напяливаем текстуру гривы
				foreach (Transform tr_item in go_mesh.transform)
				{			
					if(tr_item.name == "SuperHorse_Mane")
					{
						tr_item.renderer.material = (Material)Resources.Load ("Horses/"+s_furMaterial);
					}
					else if(tr_item.name == "SuperHorse_Tail")
					{
						tr_item.renderer.material = (Material)Resources.Load ("Horses/"+s_furMaterial);
					}
					else if (!tr_item.name.StartsWith (s_meshName)) Destroy(tr_item.gameObject);
				}
				// Child components receive the prefab letter.
				gameObject.BroadcastMessage("InitPrefab", s_prefabID, SendMessageOptions.DontRequireReceiver);
			}
			// A colt keeps its mesh and only swaps the main texture named in record field [26].
			if (s_gender == "Colt") go_mesh.renderer.material.mainTexture = (Texture)Resources.Load("Horses/" + s_horseProperties[26]);
		}
    }
    
    public void SetHenna(string as_henna)
    {
		Texture hennaTexture = null;
		hennaTexture = (Texture)Resources.Load ("Horses/"+as_henna);
		// The texture goes into the "_HennaTex" slot of the mesh's first material.
		go_mesh.renderer.materials[0].SetTexture ("_HennaTex", hennaTexture);
	}
	
	public void HorseTouch(string as_collider)
	{
		var s_collider = as_collider;
		// s_name is null when the touched collider matches the held tool's collider and the
		// collider name otherwise, so the switch below reacts only to wrong spots.
		string s_name = s_collider.EndsWith(properties.o_currentItem.s_collider) ? null : s_collider; // the wrong spot for the tool in hand
		
		if (properties.o_currentIcon.typeName != string.Empty) HorseIconTouch(s_collider);
		
		//Горячие зоны онлайн ветеринара
		if (properties.o_currentItem.typeName != string.Empty)
		{
			HorseItemTouch(s_collider);
			s_horseProperties = profile.horsesProperties[properties.boxIdx].Split(","[0]);
			// The else pairs with the inner if: a lying colt gets up and switches to standing
			// weights, a standing colt kicks, and clearing s_name stops the switch from queueing
			// again; an adult horse falls through to the switch.
			if (s_horseProperties[0] == "Colt") if (b_coltDown)
			{
				b_coltDown = false;
				SetNextAnim("IdleGetUp1");
				i_animChance = new int[]{80, 7, 7, 6, 0, 0};
				s_name = string.Empty;
			} else {
				SetNextAnim("Kick1");
				s_name = string.Empty;
			}
			// Touching any of these bones at a spot the tool does not match makes the horse kick.
			switch (s_name)
			{
				case "BLFootBone2":
				SetNextAnim("Kick1");
				break;
				case "BRFootBone2":
				SetNextAnim("Kick1");
				break;
				case "LFootBone2":
				SetNextAnim("Kick1");
				break;
				case "RFootBone2":
				SetNextAnim("Kick1");
				break;
				case "SpineRoot":
				SetNextAnim("Kick1");
				break;
				case "Head":
				SetNextAnim("Kick1");
				break;
			}
		}
		// A bare touch with no icon or tool only wakes a lying colt.
		if (properties.o_currentIcon.typeName == string.Empty && properties.o_currentItem.typeName == string.Empty)
		{
			s_name = s_collider;
					
			s_horseProperties = profile.horsesProperties[properties.boxIdx].Split(","[0]);
			if (s_horseProperties[0] == "Colt") if (b_coltDown)
			{
				b_coltDown = false;
				SetNextAnim("IdleGetUp1");
				i_animChance = new int[]{80, 7, 7, 6, 0, 0};
				s_name = string.Empty;
			} else {
				s_name = string.Empty;
			}
		}
	}
	
	//****Stable context scripts begin
	public void HorseItemTouch(string as_collider)
	{
		var s_name = as_collider;
		// Drops the last two characters of the type name, so "Scanner00" becomes "Scanner".
		var s_item = properties.o_currentItem.typeName.Substring(0, properties.o_currentItem.typeName.Length - 2);
		switch (s_name)
		{
			// Scanning the spine root or chest asks the held item to analyze the horse.
			case "SpineRoot":
				switch (s_item)
				{
					case "Scanner":
					properties.go_item.SendMessage("AnalyzeHorse", SendMessageOptions.DontRequireReceiver);
					break;
				}
				break;
			case "Chest":
				switch (s_item)
				{
					case "Scanner":
					properties.go_item.SendMessage("AnalyzeHorse", SendMessageOptions.DontRequireReceiver);
					break;
				}
				break;
		}
	}
	//****Stable context scripts end
	
	public void HorseIconTouch(object as_collider)
	{
		// The purchase runs only when the touched collider name ends with the icon's collider.
		if (as_collider.ToString().EndsWith(properties.o_currentIcon.s_collider))
		{
			GameObject go_shop = GameObject.Find("Shop");
			shop sc_shop = (shop)go_shop.GetComponent(typeof(shop));
			shop2 sc_shop2 = (shop2)go_shop.GetComponent(typeof(shop2));
			var b_paid = false;
			
			if (sc_shop != null) b_paid = sc_shop.BuyItem(properties.o_currentIcon);
			// If both shop components exist, the second call's result is the one reported.
			if (sc_shop2 != null) b_paid = sc_shop2.BuyItem(properties.o_currentIcon);
			//**API+
			if (properties.go_item != null) properties.go_item.SendMessage("BuyItem", b_paid, SendMessageOptions.DontRequireReceiver);
			//**API-
		}
	}
	
	/// <summary>
	/// as_array[0] is the collider under the drag and as_array[1] a number string scaling the gain.
	/// </summary>
	public void HorseItemDrag(string[] as_array)
	{
		float f_multiplier = 0;
		string[] s_horseProp = new string[]{};
		var b_findof = false;

		RaycastHit hit = new RaycastHit();
		// The scanner is excluded here because it acts through HorseItemTouch.
		if (properties.o_currentItem.typeName != string.Empty && properties.o_currentItem.typeName != "Scanner00")
		{
			f_multiplier = float.Parse(as_array[1]);
			
			// The ray is cast from 32 pixels right of and below the cursor.
			Ray ray = go_camera.camera.ScreenPointToRay(new Vector3(Input.mousePosition.x + 32, Input.mousePosition.y - 32, Input.mousePosition.z));
			s_horseProp = profile.horsesProperties[properties.boxIdx].Split(","[0]);
			
			// A drag counts when the collider ends with the tool's collider; Neck2 and Chest also
			// count for spine-root tools.
			if (as_array[0].EndsWith(properties.o_currentItem.s_collider)) b_findof = true;
			if (as_array[0] == "Neck2" && properties.o_currentItem.s_collider == "SpineRoot") b_findof = true;
			if (as_array[0] == "Chest" && properties.o_currentItem.s_collider == "SpineRoot") b_findof = true;
			
			if (b_findof)
			{
				go_careingParticle.particleEmitter.emit = true;
				
					// The effect follows the drag only when the ray hits something; it is placed 2
					// units back along the ray from the hit.
					if (Physics.Raycast (ray.origin, ray.direction, out hit))
					{
						//**Runned up+
						if (s_horseProp[0] == "Colt" && b_coltDown)
						{
							b_coltDown = false;
							SetNextAnim("IdleGetUp1");
						}
						//**Runned up-
						
						go_careingParticle.transform.position = ray.GetPoint (hit.distance - 2);
						
						//**Leg's animation+
						if (b_nextLegCareing)
						{
							b_nextLegCareing = false;
							StartCoroutine(SetNextLegID());
						}
						//**Leg's animation-
					} 
	
				// b_ready is false only while the shared record is being rewritten.
				profile.b_ready = false;
				// Regeneration is added to the stored value, then the doubled multiplier times
				// 100000; relax 500000, regeneration 1000 and multiplier "0.05" give 501000 +
				// 0.1*100000 = 511000, and any sum above 10000000 is stored as 10000000.
				var i_relax = int.Parse(s_horseProp[13]) + properties.o_currentItem.relaxRegeneration;
				var i_mood2 = int.Parse(s_horseProp[14]) + properties.o_currentItem.moodRegeneration;
				f_multiplier = f_multiplier*2;
				s_horseProp[13] = (i_relax + f_multiplier*100000 > 10000000) ? "10000000" : string.Empty + (int)(i_relax + f_multiplier*100000);
				s_horseProp[14] = (i_mood2 + f_multiplier*100000 > 10000000) ? "10000000" : string.Empty + (int)(i_mood2 + f_multiplier*100000);
								
				profile.horsesProperties[properties.boxIdx] = string.Join(",", s_horseProp);
				profile.b_ready = true;
				// Clearing the flag lets the next miss trigger a reaction again.
				b_badCareing = false;
			} else {
				go_careingParticle.particleEmitter.emit = false;
				// A miss reacts once per streak: only standing colts and adult horses kick, and
				// the next fade is slowed to 0.5.
				if (!b_badCareing)
				{
					b_badCareing = true;
					if (s_horseProp[0] == "Colt" && !b_coltDown && b_coltStand) SetNextAnim("Kick1");
					if (s_horseProp[0] == "Horse") SetNextAnim("Kick1");
					
					f_crossFadeTime = 0.5f;
				}
			}
		}
	}
	
	public void HorseItemDragOver()
	{
		// Stops emission when the drag ends.
		if (go_careingParticle != null) go_careingParticle.particleEmitter.emit = false;
	}
	
  public void Play2()
  {
  	// A queued name takes priority over the random pick and is consumed here.
  	if (s_animationNext == string.Empty) s_animation = SelectAnim(); else {
  		s_animation = s_animationNext;
  		s_animationNext = string.Empty;
  	}
    
	//**API+
	if (s_animation == "IdleSick1" || s_animationOld == "IdleSick1")
	{
		if (b_idle)
		{
			animation.CrossFade(s_animation, 1);
			b_idleSick = false;
		} else if (!b_idleSick) {
			b_idleSick = true;
			animation.Play("IdleSick1");
			animation.Blend("Walk1", 0.5f, 0.5f);//param2 == weightTarger 0-1
		}
	}
	else if ((s_animation == "Walk1" || s_animationOld == "Walk1")) animation.CrossFade(s_animation, 0.5f, PlayMode.StopAll);
	else {
		// Leaving a head-turned Idle1 for another clip uses the slower fade.
		if (b_headPositioned && s_animation != "Idle1")
		{
			b_headPositioned = false;
			f_crossFadeTime = 0.5f;
		}
		// Picking the same clip again skips the fade, so it simply keeps looping.
		if (s_animation != s_animationOld) animation.CrossFade(s_animation, f_crossFadeTime, PlayMode.StopAll);
	}
	//**API-
	
    if (b_idle) 
    {
		// Cancelling first leaves a single pending Play2, due when the chosen clip ends; a
		// 3-second clip triggers the next pick after 3 seconds.
		CancelInvoke();
		Invoke("Play2", animation[s_animation].length);
	}
    
    // After Kick1 the raised fade time is kept so the fade out of the kick is also slow.
    if (s_animation != "Kick1") f_crossFadeTime = 0.01f;
    
    // Once the get-up clip has been left, the colt counts as standing, which lets a missed care
    // drag make it kick.
    if (s_animationOld == "IdleGetUp1") b_coltStand = true;
    // Re-enables the selection menu that SetNextAnim disabled when PullUp1 was queued.
    if (s_animationOld == "PullUp1" && go_horseSelect != null) go_horseSelect.SendMessage("SetEnableMenu", true);
    
    s_animationOld = s_animation;
  }

  public string SelectAnim()
  {
    int randomV = 0;
    int i = 0;
    string s_res = null;

    // Rolls 1 to 100 and walks the weights: with {50,17,17,16,0,0} a roll of 70 becomes 20 after
    // index 0 and 3 after index 1, stopping at index 2, Idle3.
    randomV = Random.Range(1, 101);
    for (; randomV > i_animChance[i]; i++) randomV -= i_animChance[i];

    if (s_horseProperties[0] == "Colt" && !b_coltDown) s_res = s_idles[i];
    if (s_horseProperties[0] == "Colt" && b_coltDown) s_res = s_groundIdles[i];
        
    //**API+
	if (s_horseProperties[0] == "Horse")
    {
       	// The care mode from SetCareingAnim decides the clip for adult horses.
       	switch (i_careingAnimID)
		{
			case 0:
			s_res = s_idles[i];
			// Rerolls so the same clip does not play twice in a row, except Idle1.
			while (s_res == s_animationOld && s_res != "Idle1")
			{
				i=0;
				randomV = Random.Range(1, 101);
		    	for (;randomV > i_animChance[i]; i++) randomV -= i_animChance[i];
		    	s_res = s_idles[i];
	        }
	        break;
		    case 1:
		    s_res = "CareHead";
			f_crossFadeTime = 0.5f;
	        break;
	        case 2:
			s_res = "CareBody";
			f_crossFadeTime = 0.5f;
			break;
			case 3:
			// Leg ids 0 to 3 map to the four care clips; -1 returns to Idle1.
			switch (i_legId)
			{
				case -1:
				s_res = "Idle1";
				break;
				case 0:
				s_res = "CareLFLeg";
				break;
				case 1:
				s_res = "CareLBLeg";
				break;
				case 2:
				s_res = "CareRFLeg";
				break;
				case 3:
				s_res = "CareRBLeg";
				break;
			}
			f_crossFadeTime = 0.5f;
			break;
		}
	}//**API-
    // Sickness overrides every other choice.
    if (s_horseProperties[8] != string.Empty) s_res = "IdleSick1";
    
    return s_res;
  }
  
  public void FollowMouse()
  {
	int i_tmp = 0;
	int i_poseIdx = 0;
	// Splits the screen into a 3x3 grid numbered 1 to 9 from top-left; on a 900x600 screen, mouse
	// (500,100) gives column 1, so 2, then row 0 adds (2-0)*3 for pose 8.
	i_poseIdx = (int)(Input.mousePosition.x/(Screen.width/3));
	i_poseIdx += 1;
	i_tmp = (int)(Input.mousePosition.y/(Screen.height/3));
	i_poseIdx += (2 - i_tmp)*3;
	// Nothing changes while the cursor stays in the same cell.
	if (i_poseIdx == i_headPoseIdx) return;
	
	i_headPoseIdx = i_poseIdx;
	
	// Cells outside 1 to 9, such as at the exact right or top edge, are ignored.
	if (i_poseIdx < 10 && i_poseIdx > 0)
	{
		b_headPositioned = true;
		// Starts the pose at once with a 0.8-second fade on the head layer.
		animation.CrossFadeQueued("HeadPose"+i_poseIdx, 0.8f, QueueMode.PlayNow);
	}
  }
  
  #region Horse API
  public void RunIdles(bool ab_state)
  {
  	b_idle = ab_state;
  	// Turning idling on restarts the loop; turning it off cancels the scheduled Play2, queues
  	// Walk1 or IdleSick1 by health and plays it immediately.
  	if (ab_state) Play2(); else {
  		CancelInvoke();
  		
  		prof = GameObject.Find("profile");
  		if (prof != null) properties = (profile)prof.GetComponent(typeof(profile));
  		
  		s_horseProperties = profile.horsesProperties[properties.boxIdx].Split(","[0]);
  		if (s_horseProperties[8] == string.Empty) SetNextAnim("Walk1"); else SetNextAnim("IdleSick1");
  		Play2();
  	}
  }
  
  public void SetIdle(bool ab_value)
  {
  	b_idle = ab_value;
  }
  
  public void SetShop(bool ab_value)
  {
  	b_shopActive = ab_value;
	// Opening a shop queues Idle2 for the next switch.
	if (b_shopActive) SetNextAnim("Idle2");  
  }
  
  public void SetNextAnim(string as_animName)
  {
  	// Only the first request is kept until Play2 consumes it, and while sick only IdleSick1 is
  	// accepted.
  	switch (as_animName)
  	{
  		case "IdleDrink1":
  		if (s_horseProperties[8] == string.Empty) s_animationNext = (s_animationNext == string.Empty) ? as_animName : s_animationNext;
  		break;
  		case "IdleEat1":
  		if (s_horseProperties[8] == string.Empty) s_animationNext = (s_animationNext == string.Empty) ? as_animName : s_animationNext;
  		break;
  		case "IdleSick1":
  		s_animationNext = (s_animationNext == string.Empty) ? as_animName : s_animationNext;
  		break;
  		default:
  		// Queueing PullUp1 disables the menu even if the slot is already taken; Play2 re-enables
  		// it after the clip.
  		if (as_animName == "PullUp1") if (go_horseSelect != null) go_horseSelect.SendMessage("SetEnableMenu", false);
  		if (s_horseProperties[8] == string.Empty) s_animationNext = (s_animationNext == string.Empty) ? as_animName : s_animationNext;
  		break;
  	}
  }
  #endregion

	//**API+
  public AudioSource PlaySound(string as_sound)
  {
    AudioClip o_clip = null;
    float f_timer = 0;
    
    // Idle sounds are kept for their clip length; drink and eat for 1 second and the pull-up sound
    // for 1.5 seconds.
    if (as_sound.StartsWith("Idle"))
    {
    	o_clip = (AudioClip) Resources.Load("Sound/FXHorse/"+as_sound);
    	f_timer = o_clip.length;
    } else
    switch (as_sound)
    {
    	case "Drink1":
    	o_clip = (AudioClip) Resources.Load("Sound/FXHorse/"+as_sound);
    	f_timer = 1;
    	break;
    	case "Eat1":
    	o_clip = (AudioClip) Resources.Load("Sound/FXHorse/"+as_sound);
    	f_timer = 1;
    	break;
    	case "Nyihaha1":
    	o_clip = (AudioClip) Resources.Load("Sound/FXHorse/"+as_sound);
    	f_timer = 1.5f;
    	break;
    }
    
    // Each sound gets its own temporary object at the horse's position, destroyed after the timer.
    var go_this = new GameObject("One shot audio");
    go_this.transform.position = transform.position;
    var as_source = (AudioSource) go_this.AddComponent(typeof(AudioSource));
    as_source.clip = o_clip;
    as_source.volume = profile.f_soundVolume;
    as_source.Play();
    Destroy(go_this, f_timer);
    return as_source;
  }
  
  public void HealingStart()
  {
  	b_healing = true;
	go_healingParticle = (GameObject) Instantiate(Resources.Load("ParticleFX/HorseHealingFX"));
	// The effect is parented at the horse's origin with no rotation.
	go_healingParticle.transform.parent = transform;
	go_healingParticle.transform.localPosition = new Vector3(0, 0, 0);
	go_healingParticle.transform.localRotation = Quaternion.identity;
  }
  
  public void HealingEnd()
  {
  	b_healing = false;
  	// Emission stops first and the object is destroyed 3 seconds later so the particles can fade
  	// out.
  	foreach(Transform tr_item in go_healingParticle.transform) tr_item.particleEmitter.emit = false;
	Destroy(go_healingParticle, 3);
  }
  
  public void SetCareingAnim(int ai_value)//0 = idle, 1 = head care, 2 = body care, 3 = legs care
  {
  	// The value is read by SelectAnim on the next Play2; leg care also picks its first leg at
  	// once.
  	f_crossFadeTime = 0.5f;//end idle
  	b_badCareing = false;
  	i_careingAnimID = ai_value;
  	if (ai_value == 3) SetLegID(GetNextLegID());
  }
  
  public IEnumerator SetNextLegID()
  {
  	// Waits 1.7 seconds, advances to the next leg, then reopens the gate for HorseItemDrag.
  	yield return new WaitForSeconds(1.7f);
  	
  	SetLegID(GetNextLegID());
  	b_nextLegCareing = true;
  }
  
  public void SetLegID(int ai_id)
  {
  	i_legId = ai_id;
  	if (ai_id >= 0) i_oldLegId = ai_id;
  	// Child objects receive the leg id, including -1.
  	gameObject.BroadcastMessage("SetItemDragFlag", i_legId);
  }
  
  public int GetNextLegID()
  {
  	int i_next = 0;
  	
  	// When the round is used up it restarts as 2, 3, 1, 0, which SelectAnim plays as right front,
  	// right back, left back and left front.
  	if (i_legCareingOrder.Count == 0) i_legCareingOrder = new ArrayList(new int[]{2, 3, 1, 0});
  	
  	i_next = (int)i_legCareingOrder[0];
  	i_legCareingOrder.RemoveAt(0);
  	return i_next;
  }
  
    //**API-
}
