/*
 * Drives the farm scene's visuals from shared profile state and from requests. Update watches
 * profile.s_season and sends grass-effect messages only when the season changes. DrawBonus places
 * a rainbow or clover prefab at a random matching locator, and ShowStone puts a randomly turned
 * stone at a building's locator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;

[System.Serializable]
public class farm : MonoBehaviour
{
    // Fields

    GameObject prof;
    profile properties;
    GameObject go_grass;
    string s_season;

    public GameObject go_clover;
    public GameObject go_rainbow;


    // Methods

    public void Update()
    {
        // s_season starts null, so the first frame always applies the current season.
        if (s_season != profile.s_season)
        {
            s_season = profile.s_season;
            // The grass object is looked up on the first season change and cached after that.
            if (go_grass == null) go_grass = GameObject.Find("Grass");
            if (s_season == "Spring")
            {
                // Spring resets the grass: run on, color lerp stopped and rewound to 0, fade-out
                // cleared. Summer sends nothing and keeps the state that spring left.
                go_grass.SendMessage("SetFade", 100000);
                go_grass.SendMessage("SetRun", true);
                go_grass.SendMessage("StartColorLerp", false);
                go_grass.SendMessage("SetColorLerp", 0f);
                go_grass.SendMessage("FadeOut", false);
            }
            else if (s_season == "Summer")
            {
            }
            else if (s_season == "Fall")
            {
                go_grass.SendMessage("StartColorLerp", true);
            }
            else if (s_season == "Winter")
            {
                go_grass.SendMessage("FadeOut", true);
            }
        }
    }

    public void DrawBonus(string as_bonus)
    {
        GameObject go_locators = null;
        // Collects the matching locator transforms. Only one of the two branches below can run for
        // a given as_bonus value.
        UnityScript.Lang.Array o_locators = new UnityScript.Lang.Array();
        GameObject go_bonus = null;
        int i_count = 0;
        int i_idx = 0;
        if (as_bonus == "Rainbow")
        {
            go_locators = GameObject.Find("Locators");
            object child;
            System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(go_locators.transform);
            while (enumerator.MoveNext())
            {
                child = enumerator.Current;
                // Candidates are the children of "Locators" whose name is exactly "rainbow".
                if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(child, "name"), "rainbow"))
                {
                    o_locators.Add(child);
                }
            }
            i_count = o_locators.length;
            // The int overload of Random.Range excludes the max, so the index runs from 0 to
            // count-1.
            i_idx = UnityEngine.Random.Range(0, i_count);
            go_bonus = ((GameObject) UnityEngine.Object.Instantiate(go_rainbow));
            go_bonus.name = "Rainbow";
            // Parenting the bonus and then zeroing its local position and rotation snaps it onto
            // the chosen locator.
            go_bonus.transform.parent = ((Transform) RuntimeServices.Coerce(o_locators[i_idx], typeof(Transform)));
            go_bonus.transform.localPosition = new Vector3(0, 0, 0);
            go_bonus.transform.localRotation = Quaternion.identity;
        }
        if (as_bonus == "Clover")
        {
            go_locators = GameObject.Find("Locators");
            object child;
            System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(go_locators.transform);
            while (enumerator.MoveNext())
            {
                child = enumerator.Current;
                if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(RuntimeServices.GetProperty(child, "gameObject"), "name"), "clover"))
                {
                    o_locators.Add(child);
                }
            }
            i_count = o_locators.length;
            i_idx = UnityEngine.Random.Range(0, i_count);
            go_bonus = ((GameObject) UnityEngine.Object.Instantiate(go_clover));
            go_bonus.name = "Clover";
            go_bonus.transform.parent = ((Transform) RuntimeServices.Coerce(o_locators[i_idx], typeof(Transform)));
            go_bonus.transform.localPosition = new Vector3(0, 0, 0);
            go_bonus.transform.localRotation = Quaternion.identity;
        }
    }

    public void ShowStone(int ai_idx)
    {
        GameObject go_locator = null;
        GameObject go_stone = null;
        // ai_idx selects the building. For example, 2 gives the locator path
        // "BuildingLocator/corralStone", and a negative index counts from the end.
        string[] s_buildings = new string[] { "stable", "gate", "corral", "granary", "blacksmith" };
        go_stone = ((GameObject) UnityEngine.Object.Instantiate(Resources.Load("Buildings/Stone")));
        go_locator = GameObject.Find(RuntimeServices.op_Addition(RuntimeServices.op_Addition("BuildingLocator/", s_buildings[RuntimeServices.NormalizeArrayIndex(s_buildings, ai_idx)]), "Stone"));
        go_stone.transform.parent = go_locator.transform;
        go_stone.transform.localPosition = new Vector3(0, 0, 0);
        Quaternion rotation = go_stone.transform.localRotation;
        // Gives a whole-degree yaw from 0 to 179, because the int Range overload excludes 180.
        // Only the Y rotation varies.
        rotation.eulerAngles = new Vector3(0, UnityEngine.Random.Range(0, 180), 0);
        go_stone.transform.localRotation = rotation;
    }
}
