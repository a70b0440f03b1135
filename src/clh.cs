/*
 * Prepares a training session directly. It writes a fixed horse record into slot 1 of
 * profile.horsesProperties, then, with short pauses, starts a new game, names the training and
 * turns on the pull and training objects.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class clh : MonoBehaviour
{
    private profile sc_profile;

    public GameObject go_profile;

    public GameObject go_pull;

    public GameObject go_training;

    public string s_trainingName;

    public clh()
    {
    }

    public void Awake()
    {
        sc_profile = (profile)go_profile.GetComponent(typeof(profile));
        profile.horsesProperties[1] = "Horse,Superhorse01,Nyihi,Superhorse01,Stable,0,0,GENE-AD-BC-AC-BC-DG-AC;Blotter00;Feeder00;Bucket00;Lamp00;Sponge00;Groomer00;Heelbrush00;Manecomb00;Maneknife00;Henna00;Shoe26;TrottleTrophy02;CoachDrivingTrophy02;CrossCountryTrophy02,,0,0,2,0.5,100,85,200,200,200,200,200,0,0,100,0,,,Superhorse00Diff04";
        // Points the profile at slot 1, the slot just written.
        sc_profile.boxIdx = 1;
    }

    public IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
        go_profile.SendMessage("NewGame");
        profile.currentTraining = s_trainingName;
        go_pull.active = true;
        yield return new WaitForSeconds(0.1f);
        go_training.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.5f);
        // Destroy is deferred to the end of the frame, so removing children while iterating the
        // transform does not disturb the loop.
        foreach (Transform child in go_training.transform)
        {
            if (child.name.EndsWith(")"))
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }
    }

    public void Main()
    {
    }
}
