/*
 * Relays mouse and trigger events on one horse body part to handlers higher in the hierarchy,
 * passing the part's name. It also spawns ground particles under the part and decides, for foot
 * bones, whether hovering may report item dragging.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class horseClick : MonoBehaviour {
	private string s_season;
	
	private bool b_itemDragEnabled = true;
	
	public void OnMouseDown(){
		SendMessageUpwards("HorseTouch", name);
	}
	
	public void OnMouseOver(){
		if(b_itemDragEnabled){
			// Sent every frame while the pointer hovers, as a string pair of part name and that
			// frame's deltaTime as text.
			SendMessageUpwards("HorseItemDrag", new string[]{name, Time.deltaTime + ""});
		}
	}
	
	public void OnMouseExit(){
		SendMessageUpwards("HorseItemDragOver");
	}
	
	public void OnTriggerEnter(Collider other){
		if(audio != null){
			audio.Play();
		}
	}
	
	public void SetParticleSeason(string as_season){
		s_season = as_season;
	}
	
	public void SetParticle(object ago_particle){
		GameObject clone = null;
		
		if(ago_particle != null){
			// The clone is placed at ground height (y = 0) directly below the part's x and z.
			clone = (GameObject)Instantiate((UnityEngine.Object)ago_particle, new Vector3(transform.position.x, 0, transform.position.z), Quaternion.identity);
			
			// In these three buildings the particle always gets "Inside", whatever season was
			// stored.
			if(profile.currentBuilding == "Blacksmith" || profile.currentBuilding == "Granary" || profile.currentBuilding == "Stable")
				clone.SendMessage("Init","Inside");
			else
				clone.SendMessage("Init",s_season);
		}
	}
	
	public void SetItemDragFlag(int ai_value){
		if(name.EndsWith("FootBone2")){
			switch(name){
				// Each foot is enabled for exactly one index: L at 0, BL at 1, R at 2, BR at 3.
				// With 2, only RFootBone2 allows dragging.
				case "LFootBone2" :
					if(ai_value == 0)
						b_itemDragEnabled = true;
					else
						b_itemDragEnabled = false;
				break;
				
				case "RFootBone2" :
					if(ai_value == 2)
						b_itemDragEnabled = true;
					else
						b_itemDragEnabled = false;
				break;
				
				case "BLFootBone2" :
					if(ai_value == 1)
						b_itemDragEnabled = true;
					else
						b_itemDragEnabled = false;
				break;
				
				case "BRFootBone2" :
					if(ai_value == 3)
						b_itemDragEnabled = true;
					else
						b_itemDragEnabled = false;
				break;
				
			}
		}
		else{
			// Non-foot parts always allow dragging, whatever the value.
			b_itemDragEnabled = true;
		}
	}
}
