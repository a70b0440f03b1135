/*
 * At the Fastest quality level, turns off the glow and bloom effects, and lets callers switch a
 * sepia effect on this object.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class cameraQuality : MonoBehaviour
{
    public MonoBehaviour sc_bloomEffect;

    public MonoBehaviour sc_glowEffect;

    public cameraQuality()
    {
    }

    public void Start()
    {
        // Effect slots that are left unassigned are skipped.
        if (QualitySettings.currentLevel == QualityLevel.Fastest)
        {
            if (sc_glowEffect != null)
            {
                sc_glowEffect.enabled = false;
            }
            if (sc_bloomEffect != null)
            {
                sc_bloomEffect.enabled = false;
            }
        }
    }

    public void SetSepia(bool ab_sepia)
    {
        // Nothing happens when the object has no SepiaToneEffect.
        SepiaToneEffect sc_sepia = (SepiaToneEffect)GetComponent(typeof(SepiaToneEffect));
        if (sc_sepia != null) sc_sepia.enabled = ab_sepia;
    }

    public void Main()
    {
    }
}
