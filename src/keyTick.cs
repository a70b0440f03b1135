/*
 * Marks a key point that fires once, when its z position drops below that of NowObject. It then
 * reports its block name and itself to its ancestors and sends ComboEnd if it is the last key.
 * From then on it spins the arrow under its sibling Icon each frame.
 */
using UnityEngine;

public class keyTick : MonoBehaviour 
{
	public bool b_last = false;
	
	bool b_active = true;
	Transform tr_pull;
	Transform tr_this; 
	Transform tr_childArrow;
		
	bool b_rotate=false;
	float f_rotateValue;	
	
	// Use this for initialization
	public void Start () 
	{
		tr_pull = GameObject.Find("NowObject").transform;
		tr_this = transform;
		
		f_rotateValue = 360;
		
		foreach(Transform child in tr_this.parent)
		{
			if(child.name=="Icon")
			foreach(Transform childArrow in child)
			{
				// If Icon has several children, only the last one is kept.
				tr_childArrow = childArrow;
			}
		}
		
	}
	
	// Update is called once per frame
	public void Update () 
	{
		if(b_active)
		if(tr_this.position.z<tr_pull.position.z)
		{
			b_active = false;
			b_rotate = true;
			// The block name is taken from the grandparent object.
			SendMessageUpwards("WriteBlockName",gameObject.transform.parent.parent.name,SendMessageOptions.DontRequireReceiver);
			SendMessageUpwards("ShowKey",gameObject,SendMessageOptions.DontRequireReceiver);
			if(b_last) SendMessageUpwards("ComboEnd",SendMessageOptions.DontRequireReceiver);
		}
		
		if(b_rotate)tr_childArrow.Rotate(Vector3.up*f_rotateValue*Time.deltaTime);
	}
	public void OnDrawGizmos() 
	{
		if(this.name=="Start") Gizmos.DrawIcon(transform.position, "KeyStart.tif");
		else Gizmos.DrawIcon(transform.position, "KeyEnd.tif");
		
	}
	
	public void Disable()
	{
		// The last key stays active when the others are disabled.
		if(!b_last) gameObject.active = false;
	}
}
