/*
 * A clickable clover that removes itself after four seconds unless clicked. A click records the
 * find in profile, shows a tutorial message in tutorial mode and removes the parent object.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class clover : MonoBehaviour
{
    private GameObject prof;

    private profile properties;

    private GameObject go_tutorial;

    public clover()
    {
    }

    public void Start()
    {
        prof = GameObject.Find("profile");
        properties = (profile)prof.GetComponent(typeof(profile));
        go_tutorial = GameObject.Find("Tutorial");
        Invoke("DeleteClover", 4f);
        audio.volume = profile.f_soundVolume;
    }

    public void OnMouseDown()
    {
        string s_message = null;
        // Stops the pending four-second DeleteClover call before the object is removed.
        CancelInvoke();
        profile.b_clover = true;
        // The two dictionary words are joined with a semicolon into one message string.
        s_message = RuntimeServices.op_Addition(RuntimeServices.op_Addition(dictionary.GetWord("M_Clover", profile.language, 2), ";"), dictionary.GetWord("M_FoundClover", profile.language, 2));
        if (profile.b_tutorial)
            go_tutorial.SendMessage("InitTutorial", s_message);
        UnityEngine.Object.Destroy(transform.parent.gameObject);
    }

    public void DeleteClover()
    {
        UnityEngine.Object.Destroy(gameObject);
        properties.b_cloverExist = false;
    }

    public void Main()
    {
    }
}
