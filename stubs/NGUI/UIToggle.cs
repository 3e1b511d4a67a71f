// Stand-in for NGUI's UIToggle: a checkbox (or, with a group number, a radio button) that raises
// onChange when its value changes; a click flips it.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    private static readonly List<UIToggle> sActive = new List<UIToggle>();

    /// <summary>Toggles that share a non-zero group act as radio buttons.</summary>
    public int group = 0;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool mValue;

    public bool value
    {
        get { return mValue; }
        set { Set(value, true); }
    }

    /// <summary>
    /// Sets the state; onChange runs only when the state changes and notify is true. Turning on a
    /// grouped toggle turns the others of its group off.
    /// </summary>
    public void Set(bool state, bool notify)
    {
        if (mValue == state)
        {
            return;
        }
        mValue = state;
        if (state && group != 0)
        {
            foreach (UIToggle other in sActive.ToArray())
            {
                if (other != this && other != null && other.group == group)
                {
                    other.Set(false, notify);
                }
            }
        }
        if (notify)
        {
            EventDelegate.Execute(onChange);
        }
    }

    public void OnClick()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }
        UICamera.NoteClick();
        // A grouped toggle that is on stays on when clicked again.
        if (group != 0 && mValue)
        {
            return;
        }
        value = !mValue;
    }

    private void OnEnable()
    {
        sActive.Add(this);
    }

    private void OnDisable()
    {
        sActive.Remove(this);
    }
}
