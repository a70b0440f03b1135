/*
 * Destroys its object once a non-looping sound has finished playing.
 */
using System;
using UnityEngine;

[Serializable]
public class soundFX : MonoBehaviour
{
	public void Update (){
		if (!audio.isPlaying && !audio.loop) Destroy( gameObject );
	}
}
