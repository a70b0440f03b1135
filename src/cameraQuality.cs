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

    public void Main()
    {
    }
}
