/*
 * Controls the volume of one music track's AudioSource, which survives scene loads. Start begins a
 * fade-in, and each later Fade call alternates between swelling to the profile music volume and
 * softening to 40% of it, while Update moves the volume one step per frame. The b_fade flag
 * records which direction comes next and sets the level Update holds once a fade ends. Destroy
 * stops the alternation, fades the track down and removes its object after five seconds.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class music : MonoBehaviour
{
    private bool b_fadeIn;

    private bool b_fadeOut;

    /// <summary>
    /// True means the next Fade call swells. It flips on every Fade, and it starts true so the
    /// first call, from Start, is a fade-in.
    /// </summary>
    private bool b_fade;

    private bool b_fadeEnabled;

    public music()
    {
        b_fadeIn = false;
        b_fadeOut = false;
        b_fade = true;
        b_fadeEnabled = true;
    }

    public void Start()
    {
        UnityEngine.Object.DontDestroyOnLoad(this);
        Fade();
    }

    public void Update()
    {
        if (b_fadeEnabled)
        {
            if (b_fadeIn)
            {
                if (audio.volume < profile.f_musicVolume)
                {
                    // The volume rises by a fifth of the target each second. A full swell from
                    // zero takes five seconds, and one from the 40% level takes three.
                    audio.volume = audio.volume + profile.f_musicVolume / 5f * UnityEngine.Time.deltaTime;
                }
                else
                    b_fadeIn = false;
            }
            if (b_fadeOut)
            {
                if (audio.volume > profile.f_musicVolume * 0.4f)
                {
                    audio.volume = audio.volume - profile.f_musicVolume / 5f * UnityEngine.Time.deltaTime;
                }
                else
                    b_fadeOut = false;
            }
        }
        else
        {
            // After Destroy, the volume keeps falling each frame with no floor until the object is
            // removed.
            audio.volume = audio.volume - profile.f_musicVolume / 5f * UnityEngine.Time.deltaTime;
        }
        // Once no fade is running, b_fade false means the last Fade swelled, so full volume is
        // held; otherwise the 40% level is held.
        if (!b_fade)
        {
            if (audio.volume != profile.f_musicVolume && !b_fadeIn && !b_fadeOut)
                audio.volume = profile.f_musicVolume;
        }
        else
        {
            if (audio.volume != profile.f_musicVolume && !b_fadeIn && !b_fadeOut)
                audio.volume = profile.f_musicVolume * 0.4f;
        }
    }

    public void Fade()
    {
        if (b_fadeEnabled)
        {
            if (b_fade)
                FadeIn();
            else
                FadeOut();
            b_fade = !b_fade;
        }
    }

    public void FadeIn()
    {
        b_fadeIn = true;
        b_fadeOut = false;
    }

    public void FadeOut()
    {
        b_fadeIn = false;
        b_fadeOut = true;
    }

    public void Destroy()
    {
        b_fadeEnabled = false;
        FadeOut();
        // The five-second delay matches a full fade from the profile volume down to zero.
        UnityEngine.Object.Destroy(gameObject, 5f);
    }

    public void Main()
    {
    }
}
