/*
 * Picks a child emitter group by season name, turns on emission for every child whose name begins
 * with it, and removes the object after five seconds.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class horseParticle : MonoBehaviour {

	public void Init(string as_season){
		string s_emitter;
		
		switch(as_season){
			case "Winter":
				s_emitter = "HorseSnow";
				break;
			case "Inside":
				s_emitter = "HorseInside";
				break;
			default:
				// Any name other than "Winter" or "Inside", including null, chooses the sand
				// emitters.
				s_emitter = "HorseSand";
				break;
		}
		
		foreach(Transform t in transform){
			if(t.name.StartsWith(s_emitter)){
				t.particleEmitter.emit = true;
			}
		}
		
		Destroy(gameObject,5);
	}
}
