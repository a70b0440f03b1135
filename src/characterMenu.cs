/*
 * Draws a centred character-choice screen with two buttons. After a choice it records the choice
 * in profile and hands over to the child SaveMenu object once the button sound delay has passed.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class characterMenu : MonoBehaviour
{
    public Texture t_background;

    public Texture t_header;

    public GUISkin skin;

    public characterMenu()
    {
    }

    public void OnGUI()
    {
        GUI.skin = skin;
        // Nothing is drawn unless profile.b_hiRes is set.
        if (!profile.b_hiRes)
            return;
        Graphics.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), t_background);
        // The 1024x800 group is centred using integer division; on a 1280x1024 screen its origin
        // is (128, 112).
        GUI.BeginGroup(checked (new Rect(Screen.width / 2 - 512, Screen.height / 2 - 400, 1024f, 800f)));
        GUI.Box(new Rect(25f, 153f, 974f, 600f), string.Empty, "boxGreen");
        Graphics.DrawTexture(new Rect(0f, 18f, 1024f, 256f), t_header);
        GUI.Label(new Rect(112f, 145f, 800f, 65f), dictionary.GetWord("M_SelectCharacter", profile.language, 2));
        if (GUI.Button(new Rect(190f, 240f, 230f, 460f), string.Empty, "buttonGirl"))
        {
            StartCoroutine_Auto(CharacterSelected("Girl"));
        }
        if (GUI.Button(new Rect(605f, 240f, 230f, 460f), string.Empty, "buttonBoy"))
        {
            StartCoroutine_Auto(CharacterSelected("Boy"));
        }
        GUI.EndGroup();
    }

    public IEnumerator CharacterSelected(string as_character)
    {
        float f_delay = 0f;
        profile.s_character = as_character;
        f_delay = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
        // Waits for the delay value that PlayAudioClip returns before switching menus.
        yield return new WaitForSeconds(f_delay);
        foreach (Transform child in transform)
        {
            // Only a direct child named exactly SaveMenu is activated; if there is none, this menu
            // stays active.
            if (child.gameObject.name == "SaveMenu")
            {
                gameObject.active = false;
                child.gameObject.active = true;
            }
        }
    }

    public void Main()
    {
    }
}
