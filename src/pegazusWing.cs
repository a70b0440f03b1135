/*
 * Plays the named clip on this object's Animation component when called.
 */
using UnityEngine;

[System.Serializable]
public class pegazusWing : MonoBehaviour {

	public void SetPegazusWingAnimation(string as_animationName){

		animation.Play (as_animationName);	
	}
	
}
