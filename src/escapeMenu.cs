/*
 * Toggles a menu with the Escape key. A nested menu closes itself and reactivates its parent,
 * while a root menu flips its own active state and that of its direct children.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;

[System.Serializable]
public class escapeMenu : MonoBehaviour
{
    public bool b_keyScan = true;

    public void Update()
    {
        if (Input.GetKeyDown("escape") && b_keyScan)
        {
            if (transform.parent != null)
            {
                QuitMenu();
            }
            else
            {
                foreach (Transform child in transform)
                {
                    child.gameObject.active = !child.gameObject.active;
                }
                transform.gameObject.active = !transform.gameObject.active;
            }
        }
    }

    public void OnEnable()
    {
        // A SetEscape(false) call lasts only until this object is next enabled.
        b_keyScan = true;
    }

    public void QuitMenu()
    {
        transform.gameObject.active = !transform.gameObject.active;
        transform.parent.gameObject.active = !transform.parent.gameObject.active;
    }

    public void SetEscape(bool ab_value)
    {
        b_keyScan = ab_value;
    }
}
