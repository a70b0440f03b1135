/*
 * Sets up and drives this object's legacy animations from the keyboard. Start puts every clip on
 * base layer 0 with looping, then moves each HeadPose clip onto layer i_layer and limits it to the
 * neck bone. Update then cross-fades head poses, the trot clip or a walk blend when number keys or
 * w and q are pressed. Start must run before the key handlers so the head poses blend over the
 * body instead of replacing it.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class horse1 : MonoBehaviour {
	private GameObject prof;
	private profile properties;
	private UnityScript.Lang.Array s_horseProperties = new UnityScript.Lang.Array();
	private GameObject go_mesh;

	private string[] s_idles = new string[] {"Idle1","Idle2","Idle3","Idle4","IdleEat1","IdleDrink1"};
	private string[] s_groundIdles = new string[] {"IdleGround1","IdleGround2","IdleGround3"};
	private int[] i_animChance;

	private bool b_coltDown = false;

	private string s_animation;
	private string s_animationOld;
	
	private string s_animationNext = string.Empty;

	private bool b_idle = true;
		
	private int i_headPoseIdx;
	private float f_deltaTime;
	
	private bool b_shopActive = false;
	
	// Cross Fade Time
	private float f_crossFadeTime;
	
	// AnimationState
	private AnimationState headPose1;
	    
	public int i_layer = 1;
	
	public float f_value = 0.00f;
	
	// Neck 
	private Transform t_neck;

	// Seasonal Particle
	private GameObject go_careingParticle = null;
	private GameObject go_careingBadParticle = null;
	
	// Main Camera
	private GameObject go_camera;
	
	private GameObject go_healingParticle = null;
	private bool b_healing = false;
	
	// Caring 
	private int i_careingAnimID = 0;
	private bool b_badCareing = false;

	
	public void Start(){
		// A scene object named "Neck" must exist when Start runs, because its transform is read
		// straight from the Find result.
		t_neck = GameObject.Find("Neck").transform;

		foreach(AnimationState au in animation)
		{
			au.layer = 0;
			au.wrapMode = WrapMode.Loop;
	              
			// On layer 1 (the default i_layer), limited to the neck, a head pose mixes over the
			// body clips on layer 0 and moves only the neck bones.
			if(au.name.StartsWith("HeadPose"))
			{
				au.layer = i_layer;
				au.AddMixingTransform(t_neck);
			}
		}
	}
	
	public void Update(){
		if(Input.GetKeyDown("1"))
		{
			animation["HeadPose1"].layer = 1;
				
			// PlayNow starts the 0.3-second fade at once instead of waiting for the playing clip
			// to end.
			animation.CrossFadeQueued("HeadPose1",0.3f,QueueMode.PlayNow);
			
			animation["HeadPose1"].layer = 0;
		}
		
		
		if(Input.GetKeyDown("2"))
			animation.CrossFadeQueued("HeadPose2",0.3f,QueueMode.PlayNow);

		if(Input.GetKeyDown("3"))
			animation.CrossFadeQueued("HeadPose3",0.3f,QueueMode.PlayNow);

		if(Input.GetKeyDown("4"))
			animation.CrossFadeQueued("HeadPose4",0.3f,QueueMode.PlayNow);
			
		if(Input.GetKeyDown("5"))
			animation.CrossFadeQueued("HeadPose5",0.3f,QueueMode.PlayNow);

		if(Input.GetKeyDown("6"))
			animation.CrossFadeQueued("HeadPose6",0.3f,QueueMode.PlayNow);
			
		if(Input.GetKeyDown("7"))
			animation.CrossFadeQueued("HeadPose7",0.3f,QueueMode.PlayNow);

		if(Input.GetKeyDown("8"))
			animation.CrossFadeQueued("HeadPose8",0.3f,QueueMode.PlayNow);
			
		if(Input.GetKeyDown("9"))
			animation.CrossFadeQueued("HeadPose9",0.3f,QueueMode.PlayNow);
			
		if(Input.GetKeyDown("0"))
			animation.CrossFade("Trot1",0.3f);
			
		if(Input.GetKeyDown("w"))
			animation.Blend("Walk1",0.5f,0.5f);
		
		if(Input.GetKeyDown("q"))
			animation.Blend("Walk1",0f,0.5f);
	}
}
