/*
 * Shows a pendulum clock whose second hand counts down a given time, then plays an end sound and
 * fades out before deleting its object. SetCounter starts it. Update swings the pendulum and steps
 * the countdown while profile.b_ready holds. OnGUI draws the parts, advances the fade and manages
 * a tutorial tooltip.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class clock : MonoBehaviour
{
    public Texture t_body;

    public Texture t_glass;

    public Texture t_pendulum;

    public Texture t_clockHandHour;

    public Texture t_clockHandMinute;

    public Texture t_clockHandSecond;

    public Texture t_counter;

    public GUISkin skin;

    public AudioClip ac_clockEnd;

    private Matrix4x4 tRotation;

    private float f_pendulumAngle;

    private float f_pendulumAngleAlpha;

    private float f_secondAngle;

    private float f_value;

    private float f_deltaTime;

    private int i_counter;

    private float f_guiAlpha;

    private int i_guiFadeDirection;

    private bool b_run;

    private Rect r_rect;

    private bool b_tooltip;

    private string s_tooltip;

    public clock()
    {
        b_run = false;
        b_tooltip = false;
    }

    public void Start()
    {
        s_tooltip = dictionary.GetWord("T_Clock", profile.language, 2);
    }

    public void Update()
    {
        if (!(b_run && profile.b_ready))
            return;
        f_value += Time.deltaTime * 3f;
        // A second pendulum trails the main one by 0.2 radians of phase and is drawn at 30% alpha;
        // both swing through plus or minus 10 degrees.
        f_pendulumAngleAlpha = (float)(10.0 * Mathf.Sin(f_value - 0.2f));
        f_pendulumAngle = (float)(10.0 * Mathf.Sin(f_value));
        f_deltaTime += Time.deltaTime;
        if (!(f_deltaTime < 0.5))
        {
            // Resetting to zero rather than subtracting 0.5 drops any overshoot, so ticks can come
            // slightly slower than every half second.
            f_deltaTime = 0f;
            if (i_counter > 0)
            {
                i_counter = checked (i_counter - 1);
                // The hand moves back three degrees per tick and reaches 0 when the count ends.
                f_secondAngle = checked (i_counter * 3);
            }
            if (i_counter == 0)
            {
                // Setting -1 stops the zero check from matching again, so Hide starts only once.
                i_counter = -1;
                StartCoroutine_Auto(Hide(true));
            }
        }
        // The object is removed only after a fade-out has driven the GUI alpha to zero.
        if (f_guiAlpha <= 0.0 && i_guiFadeDirection == -1)
            UnityEngine.Object.Destroy(gameObject);
    }

    public void OnGUI()
    {
        if (!profile.b_hiRes)
            return;
        GUI.skin = skin;
        guiGlobal.SetAlpha(f_guiAlpha);
        if (i_guiFadeDirection == 1)
            f_guiAlpha = guiGlobal.Fade(i_guiFadeDirection, 1, f_guiAlpha, 1);
        if (i_guiFadeDirection == -1)
            f_guiAlpha = guiGlobal.Fade(i_guiFadeDirection, 0, f_guiAlpha, 1);
        r_rect = new Rect(21f, 138f, 128f, 300f);
        GUI.BeginGroup(r_rect);
        // The unrotated matrix is saved here and restored after each rotated part, so the
        // rotations do not add up.
        tRotation = GUI.matrix;
        GUIUtility.RotateAroundPivot(f_pendulumAngleAlpha, new Vector2(64f, 78f));
        Color c_gui = GUI.color;
        c_gui.a = f_guiAlpha * 0.3f;
        GUI.color = c_gui;
        GUI.Label(new Rect(48f, 0f, 32f, 256f), t_pendulum, "labelNull");
        c_gui = GUI.color;
        c_gui.a = f_guiAlpha;
        GUI.color = c_gui;
        GUI.matrix = tRotation;
        GUIUtility.RotateAroundPivot(f_pendulumAngle, new Vector2(64f, 78f));
        GUI.Label(new Rect(48f, 0f, 32f, 256f), t_pendulum, "labelNull");
        GUI.matrix = tRotation;
        GUI.Label(new Rect(0f, 32f, 128f, 128f), t_body, "labelNull");
        // The hour and minute hands sit at fixed angles of 30 and 75 degrees; only the second hand
        // moves.
        GUIUtility.RotateAroundPivot(30f, new Vector2(64f, 78f));
        GUI.DrawTexture(new Rect(60f, 55f, 8f, 32f), t_clockHandHour);
        GUI.matrix = tRotation;
        GUIUtility.RotateAroundPivot(75f, new Vector2(64f, 78f));
        GUI.DrawTexture(new Rect(60f, 25f, 8f, 64f), t_clockHandMinute);
        GUI.matrix = tRotation;
        GUIUtility.RotateAroundPivot(f_secondAngle, new Vector2(64f, 78f));
        GUI.DrawTexture(new Rect(60f, 28f, 8f, 64f), t_clockHandSecond);
        GUI.matrix = tRotation;
        GUI.Label(new Rect(0f, 33f, 128f, 128f), t_glass, "labelNull");
        GUI.EndGroup();
        // b_tooltip tracks hover, so the tooltip is set once on entry and cleared once on exit; on
        // entry it is shown only in tutorial mode.
        if (r_rect.Contains(Event.current.mousePosition) && !b_tooltip)
        {
            b_tooltip = true;
            if (profile.b_tutorial)
            {
                mouseCursor.SetTooltip(true, s_tooltip);
            }
        }
        if (!r_rect.Contains(Event.current.mousePosition) && b_tooltip)
        {
            b_tooltip = false;
            mouseCursor.SetTooltip(false, string.Empty);
        }
    }

    public void SetCounter(int ai_value)
    {
        f_guiAlpha = 0f;
        i_guiFadeDirection = 1;
        // Input is in seconds, counted as half-second ticks: SetCounter(30) gives 60 ticks and a
        // 180-degree hand that reaches 0 after about 30 seconds. A negative value never reaches
        // zero.
        i_counter = checked (ai_value * 2);
        f_secondAngle = checked (i_counter * 3);
        b_run = true;
    }

    public IEnumerator Hide(bool ab_later)
    {
        if (ab_later)
        {
            audio.clip = ac_clockEnd;
            yield return new WaitForSeconds(1f);
            audio.Play();
            yield return new WaitForSeconds(audio.clip.length);
        }
        i_guiFadeDirection = -1;
    }

    public void Main()
    {
    }
}
