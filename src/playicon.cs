/*
 * Keeps this object across scene loads and enables its GUITexture at start.
 */
using UnityEngine;

[System.Serializable]
public class playicon : MonoBehaviour {


	public void Start () {

	Object.DontDestroyOnLoad(this);
	guiTexture.enabled = true;
		
	}

}
