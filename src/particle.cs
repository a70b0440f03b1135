/*
 * Stops this object's particle emitter after 3 seconds, then destroys the object 2 seconds later.
 */
using UnityEngine;

[System.Serializable]
public class particle : MonoBehaviour {

	public void Start () {
	
		Invoke ("StopEmitter",3f);
	}

	public	void	StopEmitter(){
	
		particleEmitter.emit = false;
		Invoke ("DestroyParticle",2f);	
	}
	
	public	void	DestroyParticle(){
	
		Object.Destroy(gameObject);
	}
	
}
