/*
 * Plays ambient sound in one of two modes set by f_frequency. At zero it fades a random clip in at
 * 0.2 per second and starts another random clip whenever one ends. Otherwise it plays a random
 * clip every 0.8 to 1.2 times f_frequency seconds, the first after between 2 and 1.2 times
 * f_frequency seconds. Volume follows the profile sound volume times f_volume. Destroy fades the
 * sound out at 0.5 per second and stops the timed clips, but keeps the object. DestroyLoop removes
 * only objects whose name ends in Loop.
 */
using System;
using UnityEngine;

[Serializable]
public class sound : MonoBehaviour
{
	float f_counter;
	bool b_destroy = false;
	bool b_fadeIn = false;
	public float f_frequency;
	public AudioClip[] ac_clips;
	public float f_volume = 1;
	
	public void Start (){
		if (audio.clip == null && ac_clips.Length > 0) audio.clip = ac_clips[ UnityEngine.Random.Range(0, ac_clips.Length) ];
		if (f_frequency == 0)
		{
			audio.volume = 0;
			audio.Play();
			b_fadeIn = true;
			audio.loop = false;
		}
		if (f_frequency != 0)
		{
			audio.volume = profile.f_soundVolume * f_volume;
			f_counter = UnityEngine.Random.Range(2.0f, 1.2f * f_frequency);
		}
	}
	

	public void Update (){
		if (b_fadeIn)
		{
			audio.volume += 0.2f * Time.deltaTime;
			if (audio.volume >= profile.f_soundVolume * f_volume) b_fadeIn = false;
		}
		if (audio.volume != profile.f_soundVolume * f_volume && !b_destroy && !b_fadeIn)
		{
			audio.volume = profile.f_soundVolume * f_volume;
		}
		if (f_frequency != 0 && !b_destroy)
		{
			f_counter -= Time.deltaTime;
			if (f_counter <= 0)
			{
				audio.clip = ac_clips[ UnityEngine.Random.Range(0, ac_clips.Length) ];
				f_counter = UnityEngine.Random.Range(0.8f * f_frequency, 1.2f * f_frequency);
				audio.Play();
			}
		}
		if (b_destroy)
		{
			if (audio.isPlaying) audio.volume -= 0.5f * Time.deltaTime;
		}
		if (f_frequency == 0 && !audio.isPlaying && ac_clips.Length > 0)
		{
			audio.clip = ac_clips[ UnityEngine.Random.Range(0, ac_clips.Length) ];
			audio.Play();
		}
	}
	

	public void Destroy (){
		b_destroy = true;		
	}
	

	public void DestroyLoop (){
		if (gameObject.name.EndsWith("Loop")) Destroy( gameObject );
	}
}
