/*
 * Keeps one music track playing per season, across scene loads. When the profile season changes,
 * Update cancels pending fades and a PlayMusic still waiting, tells the current track to fade and destroy itself, and starts
 * PlayMusic, which loads the new season's track from Resources under Music/. Fade then swells or
 * softens it every 45 to 120 seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class musicCenter : MonoBehaviour
{
    private GameObject go_music;

    private string s_seasonOld;

    public musicCenter()
    {
    }

    public void Start()
    {
        UnityEngine.Object.DontDestroyOnLoad(this);
    }

    public void Update()
    {
        if (s_seasonOld != profile.s_season)
        {
            CancelInvoke();
            StopAllCoroutines();
            if (go_music)
                go_music.SendMessage("Destroy");
            StartCoroutine(PlayMusic(profile.s_season));
            s_seasonOld = profile.s_season;
        }
    }

    public IEnumerator PlayMusic(string as_name)
    {
        // A child here is the old track that is still fading, so waiting five seconds lets it
        // finish first.
        if (transform.childCount != 0)
            yield return new WaitForSeconds(5f);
        go_music = (GameObject)Instantiate(Resources.Load("Music/" + as_name));
        go_music.transform.parent = transform;
        go_music.name = as_name;
        int fadeTime = UnityEngine.Random.Range(45, 121);
        Invoke("Fade", fadeTime);
    }

    public void Fade()
    {
        go_music.SendMessage("Fade");
        int fadeTime = UnityEngine.Random.Range(45, 121);
        CancelInvoke();
        Invoke("Fade", fadeTime);
    }

    public void Main()
    {
    }
}
