/*
 * Shows a text label that fades in at half scale, then fades out while growing, and deletes its
 * object five seconds after Start. SetRect places it, SetText starts it, and OnGUI animates it.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class buttonResult : MonoBehaviour
{
    private Rect r_rect;

    private Texture t_texture;

    private string s_text;

    private bool b_show;

    private float f_alpha;

    private int i_fadeDirection;

    private float f_scale;

    private int i_x;

    private int i_y;

    public GUISkin skin;

    public buttonResult()
    {
        b_show = false;
    }

    public void Start()
    {
        f_scale = 0.5f;
        UnityEngine.Object.Destroy(gameObject, 5);
    }

    public void OnGUI()
    {
        GUI.skin = skin;
        if (b_show)
        {
            guiGlobal.SetAlpha(f_alpha);
            if (i_fadeDirection == 1)
            {
                GUIUtility.ScaleAroundPivot(new Vector2(f_scale, f_scale), new Vector2(i_x, i_y));
                f_alpha = guiGlobal.Fade(1, 1, f_alpha, 1.5f);
            }
            if (i_fadeDirection == -1)
            {
                GUIUtility.ScaleAroundPivot(new Vector2(f_scale, f_scale), new Vector2(i_x, i_y));
                f_alpha = guiGlobal.Fade(-1, 0, f_alpha, 1.5f);
                f_scale += Time.deltaTime;
            }
            // Once the fade reaches full alpha the label switches to fading out, and from then on
            // the scale grows by the frame time on every OnGUI pass.
            if (!(f_alpha < 1.0))
                i_fadeDirection = -1;
            // The width is measured with five spaces added on each side, which leaves room around
            // the text; the height stays at 75.
            float f_width = GUI.skin.GetStyle("label40YellowTraining").CalcSize(new GUIContent(RuntimeServices.op_Addition(RuntimeServices.op_Addition("     ", s_text), "     "))).x;
            GUI.Label(new Rect(r_rect.x, r_rect.y, f_width, 75f), s_text, "label40YellowTraining");
        }
    }

    public void SetRect(Rect ar_rect)
    {
        r_rect = ar_rect;
        i_x = checked ((int)r_rect.x);
        // The pivot is the left edge at mid-height, so a rect at (100, 200) with height 80 gives a
        // pivot of (100, 240).
        i_y = checked ((int)(r_rect.y + r_rect.height / 2.0));
    }

    public void SetText(string as_text)
    {
        s_text = as_text;
        i_fadeDirection = 1;
        b_show = true;
    }

    public void Main()
    {
    }
}
