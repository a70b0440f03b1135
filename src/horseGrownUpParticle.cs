/*
 * Emits particles from this object for f_playingTime seconds, starting f_startDelay seconds after
 * StartPlaying.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class horseGrownUpParticle : MonoBehaviour {
	public float f_startDelay;
	public float f_playingTime;
	
	public void StartPlaying(){
		Invoke("StartEmit", f_startDelay);
		// With a 1-second delay and 2 seconds of play, emission stops 3 seconds after the call.
		Invoke("StopEmit", f_startDelay + f_playingTime);
	}
	
	public void StartEmit(){
		particleEmitter.emit = true;
	}
	
	public void StopEmit(){
		particleEmitter.emit = false;
	}
}
