using UnityEngine;

/// <summary>
/// A window that UIManager opens: OnInit once when it is made, OnOpen on every open, OnClose on every close.
/// The layer is the child of the UIManager object that holds it (GameUI, Fixed, Normal, TopBar, PopUp).
/// </summary>
public class UIWindowBase : MonoBehaviour
{
    public string layer = "Normal";

    public virtual void OnInit() { }

    public virtual void OnOpen() { }

    public virtual void OnClose() { }
}
