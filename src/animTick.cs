/*
 * Fires a one-shot animation trigger once this marker's z falls below that of the NowObject
 * object. It sends its animation names, and optionally EndTraining, up the parent chain. Start
 * must run first because Update reads go_pull.
 */
using UnityEngine;
using System;

[Serializable]
public class animTick : MonoBehaviour
{
	public bool b_last = false;
	public bool b_trainingEnd = false;
	public string[] s_animations;
	
	private bool b_active = true;
	
	private GameObject go_pull;  // NowObject object 

	// Use this for initialization
	public void Start () {
	    go_pull = GameObject.Find("NowObject");
	}
	
	// Update is called once per frame
	public void Update () {
	    if (b_active)
	    if (transform.position.z < go_pull.transform.position.z)
 	    {
  		    // Cleared first so the messages go out only once.
  		    b_active = false;
		    SendMessageUpwards("ApplyAnimation", s_animations, SendMessageOptions.DontRequireReceiver);
		    if (b_trainingEnd)
		    	SendMessageUpwards("EndTraining", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void OnDrawGizmos () {
	    Gizmos.DrawIcon (transform.position, "AnimTick.tif");
	}
	
	// Disable tick
	public void Disable () {
	    if (!b_last)  
		   gameObject.active = false;
    }

}
