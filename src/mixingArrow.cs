/*
 * Moves one spawned arrow down past the activator locators, makes it live once it passes the start
 * locator, and grades a key press by how far below that locator it has travelled. The spawner
 * sends SetStartActivator, SetEndActivator and StartArrow in that order, and results go to the
 * parent through SendMessage with Result. A press, or crossing the whole active span without one,
 * ends the arrow, and ShowParticle destroys it.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Type = System.Type;
using Array = System.Array;
using Math = System.Math;
using Mathf = UnityEngine.Mathf;


[System.Serializable]
public class mixingArrow : MonoBehaviour
{
    private float f_activeLimit;
    private float f_speed;
    private bool b_active = false;
    private bool b_keyPressed = false;
    private Transform tr_childArrow;
    private float f_rotateValue;
    private Vector3 v_activatedPosition;
    private GameObject go_activatorStart;
    private GameObject go_activatorEnd;
    private bool b_wasActive = false;
    private string s_key;
    private float f_pressPosition;
    /// <summary>
    /// Upper bounds, in world y units below the start locator, of the Early, Good, Perfect, Good
    /// and Late bands.
    /// </summary>
    private float[] f_percents;
	
    public void  Start (){
		f_percents = new float[]{0.2f,0.4f,0.6f,0.8f,1.0f};
        // Keeps the last child, which is the piece spun while the arrow is active.
        foreach(Transform tr_child in transform){
            tr_childArrow = tr_child;
        }
        // The key comes from the prefab clone name; an arrow with any other name keeps s_key null.
        switch(name)
        {
            case "MixArrowLeft(Clone)":
				s_key = "left";
                break;
            case "MixArrowRight(Clone)":
				s_key = "right";
                break;
            case "MixArrowUp(Clone)":
				s_key = "up";
                break;
            case "MixArrowDown(Clone)":
				s_key = "down";
                break;
        }
        
    }
    
    public void  Update (){
        if(b_active)
        {
            if(Input.GetKey(s_key))
            {
                // Set before ShowParticle because Destroy only takes effect at frame end, so the
                // miss check later in this Update must see the press and not also report a Miss.
                b_keyPressed = true;
				// The distance travelled below the start locator picks the band: e.g. 0.5 exceeds
				// 0.2 and 0.4 but not 0.6, so i_idx is 2 and the press is Perfect.
				f_pressPosition = go_activatorStart.transform.position.y - transform.position.y;
				int i_idx = 0;
				while(f_pressPosition > f_percents[i_idx])
					i_idx++;
				if(i_idx == 0){
					transform.parent.SendMessage("Result","Early");
					ShowParticle(false);
				}else if(i_idx == 1){
					transform.parent.SendMessage("Result","Good");
					ShowParticle(true);
				}else if(i_idx == 2){
					transform.parent.SendMessage("Result","Perfect");
					ShowParticle(true);
				}else if(i_idx == 3){
					transform.parent.SendMessage("Result","Good");
					ShowParticle(true);
				}else if(i_idx == 4){
					transform.parent.SendMessage("Result","Late");
					ShowParticle(false);
				}
            }
            tr_childArrow.Rotate(Vector3.up * f_rotateValue * Time.deltaTime);
        }
        // Moves f_speed units per second along the arrow's own negative y axis.
        transform.Translate(0, Time.deltaTime * (f_speed * -1), 0);
		if(go_activatorStart.transform.position.y >= transform.position.y)
		{
			// b_wasActive stops an arrow that has left the span from being activated again, since
			// it stays below the start locator.
			if(!b_active && !b_wasActive)
				ActivateArrow();
		}
		// The active span equals the start-to-end locator distance set in SetEndActivator;
		// reaching it without a press counts as a Miss.
		if((go_activatorStart.transform.position.y - transform.position.y) >= f_activeLimit)
		{
			if(b_active)
            {
				b_wasActive = true;
				b_active = false;
                if(!b_keyPressed)
                {
                    transform.parent.SendMessage("Result","Miss");
					ShowParticle(false);
                }
			}
		}
    }
    
    public void  StartArrow ( float af_speed  ){
        f_speed = af_speed;
    }
    
    public void  SetStartActivator ( GameObject ago_activator  ){
        go_activatorStart = ago_activator;
    }
    
    public void  SetEndActivator ( GameObject ago_activator  ){
        go_activatorEnd = ago_activator;
        // Reads the start locator, so SetStartActivator must have been called first.
        SetLimit(go_activatorStart.transform.position.y - go_activatorEnd.transform.position.y);
    }
    
    public void  SetLimit ( float af_limit  ){
        f_activeLimit = af_limit;
    }
    
    public void  ActivateArrow (){
        b_active = true;
        f_rotateValue = 360;
    }
	
    public void  ShowParticle ( bool ab_result  ){
		GameObject go_object = null;
        if(ab_result)
			go_object = (GameObject) Instantiate(Resources.Load("ParticleFX/ArrowGoodFX"));
		else
			go_object = (GameObject) Instantiate(Resources.Load("ParticleFX/ArrowBadFX"));
        go_object.transform.position = transform.position;
		go_object.transform.localScale = new Vector3(0.3f,0.3f,0.3f);
        Destroy(gameObject);
        // The effect object removes itself after 2 seconds.
        Destroy(go_object,2);
    }
}
