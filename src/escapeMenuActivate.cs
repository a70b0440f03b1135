/*
 * Ties a menu's visibility to the shared profile.b_ready flag and to the camera's sepia effect.
 * While enabled, the menu sets ready and turns sepia off; while disabled, it clears ready and
 * turns sepia on unless quality is Fastest.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;

[System.Serializable]
public class escapeMenuActivate : MonoBehaviour
{
    GameObject prof;
    profile properties;
    GameObject go_camera;
    SepiaToneEffect sc_sepia;

    public void Start()
    {
        prof = GameObject.Find("profile");
        properties = ((profile) prof.GetComponent(typeof(profile)));
        profile.b_ready = true;
        go_camera = GameObject.Find("Main Camera");
        sc_sepia = ((SepiaToneEffect) go_camera.GetComponent(typeof(SepiaToneEffect)));
        sc_sepia.enabled = false;
    }

    public void OnEnable()
    {
        // The null checks skip the first OnEnable, which runs before Start has found these
        // objects; Start sets the same state itself.
        if (properties != null)
        {
            profile.b_ready = true;
        }
        if (go_camera != null)
        {
            go_camera.SendMessage("SetSepia", false);
        }
    }

    public void OnDisable()
    {
        profile.b_ready = false;
        if ((go_camera != null) && (QualitySettings.currentLevel != QualityLevel.Fastest))
        {
            sc_sepia.enabled = true;
            go_camera.SendMessage("SetSepia", true);
        }
    }
}
