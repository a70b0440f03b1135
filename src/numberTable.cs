/*
 * Shows one numbered child of the board, hides the rest, and offers a tooltip on hover in tutorial
 * mode.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class numberTable : MonoBehaviour
{
    private string s_tooltip;

    public numberTable()
    {
    }

    public void Start()
    {
        // The tooltip text is fetched only once, in the profile language that is set at Start.
        s_tooltip = dictionary.GetWord("T_Box", profile.language, 2);
    }

    public void OnMouseEnter()
    {
        if (profile.b_tutorial)
            mouseCursor.SetTooltip(true, s_tooltip);
    }

    public void OnMouseExit()
    {
        if (profile.b_tutorial)
            mouseCursor.SetTooltip(false, string.Empty);
    }

    /// <summary>
    /// Each child name must carry its number in the segment after the first underscore. For ai_idx
    /// 3, a child named box_3 is activated with all its descendants and box_1 is deactivated. A
    /// name with no underscore leaves s_segments[1] out of range and throws.
    /// </summary>
    public void Refresh(int ai_idx)
    {
        string[] s_segments = null;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            // The child's name is split on '_' into segments.
            s_segments = (string[])RuntimeServices.Coerce(UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "Split", new object[] { '_' }, typeof(MonoBehaviour)), typeof(string[]));
            UnityRuntimeServices.Update(enumerator, current);
            if (UnityBuiltins.parseInt(s_segments[1]) == ai_idx)
            {
                UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(current, "gameObject"), "SetActiveRecursively", new object[] { true }, typeof(MonoBehaviour));
                UnityRuntimeServices.Update(enumerator, current);
            }
            else
            {
                UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(current, "gameObject"), "SetActiveRecursively", new object[] { false }, typeof(MonoBehaviour));
                UnityRuntimeServices.Update(enumerator, current);
            }
        }
    }

    public void Main()
    {
    }
}
