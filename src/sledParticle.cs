/*
 * While pull.f_speed is above zero, turns on the sled's snow particle children in winter or its
 * sand ones otherwise, and turns them off when the speed is zero.
 */
using System;
using UnityEngine;

[Serializable]
public class sledParticle : MonoBehaviour
{
	string s_particleName;
	bool b_emit = false;
	
	public void Start (){
		if (profile.s_season == "Winter") s_particleName = "Snow"; else s_particleName = "Sand";
	}
	

	public void Update (){
		if (pull.f_speed > 0 && !b_emit) SetEmit( true );
		if (pull.f_speed == 0 && b_emit) SetEmit( false );
	}
	

	public void SetEmit (bool ab_value){
		b_emit = ab_value;
		foreach (Transform t_child in transform)
		{
			if (t_child.name.StartsWith(s_particleName)) t_child.particleEmitter.emit = ab_value;
		}
	}
}
