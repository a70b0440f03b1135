/*
 * Sets up a horse's animations and switches them with test input. By default clips loop, Kick1
 * plays once, and every clip whose name starts with HeadPose goes on layer 100. Those HeadPose
 * clips are limited to the t_transform subtree and play once, so they blend over the walk. Fire1
 * crossfades to HeadPose9 at once, and the C key returns to Walk1.
 */
using UnityEngine;

[System.Serializable]
public class horsetemp : MonoBehaviour
{
    public Transform t_transform;
    public float f_normalizedTime;
    
    AnimationState walk1;
    AnimationState headPose1;
    
	// Use this for initialization
	void Start ()
    {
        animation.wrapMode = WrapMode.Loop;
        
        animation["Kick1"].wrapMode = WrapMode.Once;
        
        foreach (AnimationState state in animation){
            if (state.name.StartsWith("HeadPose")){
                state.layer = 100;
                // Limits the pose clip to t_transform and its children, so the rest of the body
                // keeps walking underneath.
                state.AddMixingTransform(t_transform);
                state.wrapMode = WrapMode.Once;
            }
        }
       
        
        animation.CrossFade("Walk1");
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Input.GetButtonDown("Fire1"))
            animation.CrossFadeQueued("HeadPose9", 0.3f, QueueMode.PlayNow);
        
        if (Input.GetKeyDown("c"))
            animation.CrossFade("Walk1");
	}
}
