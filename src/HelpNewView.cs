/*
 * Help window with a single close button; its listener is added on each open, removed on close,
 * and closes the window by its name string.
 */
using DalneNor.Base;
using UnityEngine;
using UnityEngine.UI;

public class HelpNewView : UIWindowBase
{
    public Button allclose_Button;

    public override void OnInit()
    {
        allclose_Button = transform.Find("allclose_Button").GetComponent<Button>();
    }
    public override void OnOpen()
    {
        allclose_Button.onClick.AddListener(CloseBtnEvent);
    }


    public override void OnClose()
    {
        allclose_Button.onClick.RemoveAllListeners();
    }

    void CloseBtnEvent()
    {
        UIManager.Instance.CloseUIWindow("HelpNewView");
    }
}
