using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;

[System.Serializable]
public class farmMenu : MonoBehaviour
{
    public farmMenu()
    {
        this.b_gui = true;
        this.b_fade = false;
    }

    // Fields

    GameObject prof;
    profile properties;
    GameObject go_tutorial;
    bool b_gui = true;
    int i_answerIdx;
    bool b_fade = false;
    int f_alpha;


    public GameObject go_options;
    public GameObject go_loadMenu;
    public GameObject go_saveMenu;
    public GUISkin skin;
    int i_width;
    int i_height;
    public Texture t_headerHiRes;
    public Texture t_headerIconHiRes;
    public Texture t_texture;

    // Methods

    public void Start()
    {
        prof = GameObject.Find("profile");
        properties = ((profile) prof.GetComponent(typeof(profile)));
        i_width = Screen.width;
        i_height = Screen.height;
    }

    public void OnGUI()
    {
        if (b_gui)
        {
            GUI.skin = skin;
            GUI2.Window(10, new Rect(((float) 0), ((float) 0), i_width, i_height), new GUI.WindowFunction(WindowFunction), string.Empty, "windowEmpty");
            GUI.BringWindowToFront(10);
        }
        if (b_fade)
        {
            GUI.depth = -11;
            f_alpha = ((int) guiGlobal.Fade(1, 1, f_alpha, 1));
            int num = f_alpha;
            Color color1 = GUI.color;
            color1.a = (float) num;
            GUI.color = color1;
            GUI.DrawTexture(new Rect(((float) 0), ((float) 0), ((float) Screen.width), ((float) Screen.height)), t_texture);
            if (!(f_alpha < 1))
            {
                Application.Quit();
            }
        }
    }

    public void WindowFunction(int windowID)
    {
        if (profile.b_hiRes)
        {
            GUI.BeginGroup(checked(new Rect(((float) ((Screen.width / 2) - 0x113)), ((float) ((Screen.height / 2) - 400)), ((float) 550), ((float) 800))));
            GUI.Box(new Rect(((float) 0), ((float) 220), ((float) 550), ((float) 0x208)), string.Empty, "boxGreen");
            Graphics.DrawTexture(new Rect(((float) 0x13), ((float) 0x24), ((float) 0x200), ((float) 0x100)), t_headerHiRes);
            Graphics.DrawTexture(new Rect(((float) 0x97), ((float) 0), ((float) 0xf8), ((float) 230)), t_headerIconHiRes);
            GUI.Label(new Rect(((float) 0), ((float) 220), ((float) 550), ((float) 0x41)), dictionary.GetWord("M_Title01", profile.language, 2));
            if (profile.b_demo)
            {
                GUI.enabled = false;
            }
            if (GUI.Button(new Rect(((float) 40), ((float) 0x131), ((float) 470), ((float) 70)), dictionary.GetWord("M_SaveGame", profile.language, 2), "buttonEmpty"))
            {
                StartCoroutine(SaveGameMenu());
            }
            if (GUI.Button(new Rect(((float) 40), ((float) 0x181), ((float) 470), ((float) 70)), dictionary.GetWord("M_LoadGame", profile.language, 2), "buttonEmpty"))
            {
                StartCoroutine(LoadGameMenu());
            }
            if (profile.b_demo)
            {
                GUI.enabled = true;
            }
            if (GUI.Button(new Rect(((float) 40), ((float) 0x1d1), ((float) 470), ((float) 70)), dictionary.GetWord("M_Options", profile.language, 2), "buttonEmpty"))
            {
                StartCoroutine(OptionsMenu());
            }
            if (GUI.Button(new Rect(((float) 40), ((float) 0x221), ((float) 470), ((float) 70)), dictionary.GetWord("M_QuitMenu", profile.language, 2), "buttonEmpty"))
            {
                StartCoroutine(QuitMenu2());
            }
            if (GUI.Button(new Rect(((float) 40), ((float) 0x271), ((float) 470), ((float) 70)), dictionary.GetWord("M_QuitGame", profile.language, 2), "buttonEmpty"))
            {
                StartCoroutine(QuitGameMenu());
            }
            GUI.EndGroup();
        }
    }

    public IEnumerator LoadGameMenu()
    {
        float f_clipLength = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
        yield return new WaitForSeconds(f_clipLength);
        go_loadMenu.active = true;
        gameObject.active = false;
    }

    public IEnumerator SaveGameMenu()
    {
        float f_clipLength = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
        yield return new WaitForSeconds(f_clipLength);
        go_saveMenu.active = true;
        gameObject.active = false;
    }

    public IEnumerator OptionsMenu()
    {
        float f_clipLength = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
        yield return new WaitForSeconds(f_clipLength);
        go_options.active = true;
        gameObject.active = false;
    }

    public IEnumerator QuitMenu2()
    {
        float f_clipLength = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
        yield return new WaitForSeconds(f_clipLength);
        gameObject.SendMessage("QuitMenu", SendMessageOptions.DontRequireReceiver);
        i_answerIdx = 0;
    }

    public IEnumerator QuitGameMenu()
    {
        float f_clipLength = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
        yield return new WaitForSeconds(f_clipLength);
        go_tutorial = GameObject.Find("Tutorial");
        go_tutorial.SendMessage("InitYesNo", dictionary.GetWord("M_QuitGameQuestion", profile.language, 3));
        go_tutorial.SendMessage("RegisterCaller", this.gameObject);
        b_gui = false;
    }

    public void SetAnswer(bool ab_value)
    {
        float f_startAlpha = 1f;
        i_answerIdx = checked(i_answerIdx + 1);
        if (i_answerIdx == 1)
        {
            if (ab_value)
            {
                go_tutorial.SendMessage("InitYesNo", dictionary.GetWord("M_QuitSaveGameQuestion", profile.language, 3));
                go_tutorial.SendMessage("RegisterCaller", this.gameObject);
            }
            else
            {
                StartCoroutine(QuitMenu2());
                b_gui = true;
            }
        }
        if (i_answerIdx == 2)
        {
            if (ab_value)
            {
                properties.SaveGame(properties.i_currentSaveIdx);
            }
            f_alpha = ((int) f_startAlpha);
            b_fade = true;
        }
    }
}
