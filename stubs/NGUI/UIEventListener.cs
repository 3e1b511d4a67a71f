// Stand-in for NGUI's UIEventListener: a per-object click hook set in code.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    /// <summary>
    /// The listener of the object, added when it has none.
    /// </summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    public void OnClick()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }
        UICamera.NoteClick();
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
