/*
 * Draws the farm's pause menu as a full-screen window and routes its buttons. Each button plays a
 * click sound and waits for the clip length in a coroutine. It then switches to the save, load or
 * options menu, closes this menu, or starts the quit dialog. Quitting goes through a yes/no prompt
 * on the Tutorial object, which answers through SetAnswer; the final answer fades the screen to a
 * texture and quits the application.
 */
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
    int i_alpha;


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
        // Screen size is captured once, so the window keeps its start-up size if the resolution
        // changes later.
        i_height = Screen.height;
    }

    public void OnGUI()
    {
        if (b_gui)
        {
            GUI.skin = skin;
            // Window id 10 is brought to the front every frame so it stays above other windows.
            GUI2.Window(10, new Rect(0, 0, i_width, i_height), new GUI.WindowFunction(WindowFunction), string.Empty, "windowEmpty");
            GUI.BringWindowToFront(10);
        }
        if (b_fade)
        {
            GUI.depth = -11;
            // guiGlobal.Fade advances i_alpha, and the application quits once it reaches 1. A
            // depth of -11 draws the fade above GUI with higher depth.
            i_alpha = ((int) guiGlobal.Fade(1, 1, i_alpha, 1));
            Color c_color = GUI.color;
            c_color.a = i_alpha;
            GUI.color = c_color;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), t_texture);
            if (!(i_alpha < 1))
            {
                Application.Quit();
            }
        }
    }

    public void WindowFunction(int windowID)
    {
        // The buttons are laid out only when profile.b_hiRes is set; otherwise the window stays
        // empty.
        if (profile.b_hiRes)
        {
            // A 550x800 group is centered on the screen, and every rect below is relative to it.
            GUI.BeginGroup(checked(new Rect(((Screen.width / 2) - 275), ((Screen.height / 2) - 400), 550, 800)));
            GUI.Box(new Rect(0, 220, 550, 520), string.Empty, "boxGreen");
            Graphics.DrawTexture(new Rect(19, 36, 512, 256), t_headerHiRes);
            Graphics.DrawTexture(new Rect(151, 0, 248, 230), t_headerIconHiRes);
            // Column 2 of the dictionary table holds these menu labels, while the quit questions
            // read column 3.
            GUI.Label(new Rect(0, 220, 550, 65), dictionary.GetWord("M_Title01", profile.language, 2));
            if (profile.b_demo)
            {
                // In demo mode the save and load buttons are drawn but disabled, and the GUI is
                // re-enabled for the buttons after them.
                GUI.enabled = false;
            }
            if (GUI.Button(new Rect(40, 305, 470, 70), dictionary.GetWord("M_SaveGame", profile.language, 2), "buttonEmpty"))
            {
                StartCoroutine(SaveGameMenu());
            }
            if (GUI.Button(new Rect(40, 385, 470, 70), dictionary.GetWord("M_LoadGame", profile.language, 2), "buttonEmpty"))
            {
                StartCoroutine(LoadGameMenu());
            }
            if (profile.b_demo)
            {
                GUI.enabled = true;
            }
            if (GUI.Button(new Rect(40, 465, 470, 70), dictionary.GetWord("M_Options", profile.language, 2), "buttonEmpty"))
            {
                StartCoroutine(OptionsMenu());
            }
            if (GUI.Button(new Rect(40, 545, 470, 70), dictionary.GetWord("M_QuitMenu", profile.language, 2), "buttonEmpty"))
            {
                StartCoroutine(QuitMenu2());
            }
            if (GUI.Button(new Rect(40, 625, 470, 70), dictionary.GetWord("M_QuitGame", profile.language, 2), "buttonEmpty"))
            {
                StartCoroutine(QuitGameMenu());
            }
            GUI.EndGroup();
        }
    }

    public IEnumerator LoadGameMenu()
    {
        float f_clipLength = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
        // The menu switch waits for the click clip. Deactivating this object comes last, because
        // doing so stops this object's coroutines.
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
        // Reaches any QuitMenu method on this object's components; none is required.
        gameObject.SendMessage("QuitMenu", SendMessageOptions.DontRequireReceiver);
        // Resets the answer counter so the next quit dialog starts again at its first question.
        i_answerIdx = 0;
    }

    public IEnumerator QuitGameMenu()
    {
        float f_clipLength = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
        yield return new WaitForSeconds(f_clipLength);
        go_tutorial = GameObject.Find("Tutorial");
        go_tutorial.SendMessage("InitYesNo", dictionary.GetWord("M_QuitGameQuestion", profile.language, 3));
        // Registers this object as the caller so the dialog can report back. Setting b_gui to
        // false hides the menu meanwhile.
        go_tutorial.SendMessage("RegisterCaller", this.gameObject);
        b_gui = false;
    }

    /// <summary>
    /// Counts answers to the quit dialog. On the first answer, yes asks whether to save, and no
    /// closes the menu and shows it again. On the second answer, yes saves into the current save
    /// slot; either way the fade starts, and the application quits when it ends. Example: yes then
    /// no quits without saving.
    /// </summary>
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
            i_alpha = ((int) f_startAlpha);
            b_fade = true;
        }
    }
}
