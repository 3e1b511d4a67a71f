// Stand-in for NGUI's UIButton: runs its onClick delegates when its object receives the OnClick message.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    private bool mIsEnabled = true;

    /// <summary>
    /// Whether the button takes clicks: the component is enabled and the button is not greyed out.
    /// </summary>
    public bool isEnabled
    {
        get { return enabled && mIsEnabled; }
        set { mIsEnabled = value; }
    }

    /// <summary>
    /// The click, as NGUI's UICamera delivers it (SendMessage "OnClick").
    /// </summary>
    public void OnClick()
    {
        if (!isActiveAndEnabled || !isEnabled)
        {
            return;
        }
        UICamera.NoteClick();
        EventDelegate.Execute(onClick);
    }
}
