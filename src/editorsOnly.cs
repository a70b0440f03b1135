/*
 * Debug helper that survives scene loads. It turns off the music object at startup and grants
 * money the first time scene index 1 loads. Each frame it draws an optional full-screen reference
 * texture, plus an "E" box at each point of a configurable arc so icon layouts can be checked.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;

[System.Serializable]
public class editorsOnly : MonoBehaviour
{
    public GameObject go_music;


    // Fields

    bool b_initialized = false;
    string s_level;
    public Texture t_emp;
    public Vector2 v_offset;
    public float f_radius;
    public float f_from;
    public float f_to;
    public int i_piece;


    // Methods

    public void Start()
    {
        DontDestroyOnLoad(this);
        if (go_music != null)
        {
            go_music.active = false;
        }
        s_level = "1";
    }

    public void OnGUI()
    {
        Vector2[] vectorArray = null;
        if (t_emp != null)
        {
            GUI.depth = -1;
            GUI.DrawTexture(new Rect(0, 0, 1280, 800), t_emp);
        }
        vectorArray = this.IconPositions(f_radius, f_from, f_to, i_piece);
        for (int i = 0; i < vectorArray.Length; i = checked(i + 1))
        {
            // GUI y grows downward, so larger angles move clockwise on screen. v_offset places the
            // arc's center.
            GUI.Box(new Rect(vectorArray[i].x + v_offset.x, vectorArray[i].y + v_offset.y, 64, 64), "E");
        }
    }

    public void OnLevelWasLoaded(int ai_levelIdx)
    {
        // b_initialized makes the money grant happen only once, because this object survives later
        // loads of the same scene.
        if (!b_initialized)
        {
            if (ai_levelIdx == 1)
            {
                b_initialized = true;
                profile.money = 100000;
            }
        }
    }

    /// <summary>
    /// Returns ai_piece points spaced evenly on a circular arc of af_radius, from af_fromAngle to
    /// af_toAngle in degrees, with both ends included. Example: radius 100, angles 0 to 90 and 3
    /// pieces give a step of 45 and the points (100,0), (70.7,70.7) and (0,100).
    /// </summary>
    public Vector2[] IconPositions(float af_radius, float af_fromAngle, float af_toAngle, object ai_piece)
    {
        float f_angle;
        float f_step;
        Vector2[] vectorArray = null;
        vectorArray = ((Vector2[]) RuntimeServices.Coerce(UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(Boo.Lang.Builtins), "array", new object[] { typeof(Vector2), ai_piece }, typeof(MonoBehaviour)), typeof(Vector2[])));
        f_angle = af_fromAngle;
        f_step = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", ((object) (af_toAngle - af_fromAngle)), RuntimeServices.InvokeBinaryOperator("op_Subtraction", ai_piece, 1)));
        for (int i = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", (object) i, ai_piece)); i = checked(i + 1))
        {
            vectorArray[RuntimeServices.NormalizeArrayIndex(vectorArray, i)].x = Mathf.Cos((f_angle * Mathf.Deg2Rad)) * af_radius;
            vectorArray[RuntimeServices.NormalizeArrayIndex(vectorArray, i)].y = Mathf.Sin((f_angle * Mathf.Deg2Rad)) * af_radius;
            f_angle = f_angle + f_step;
        }
        return vectorArray;
    }
}
