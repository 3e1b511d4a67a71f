/*
 * Help panel on the tween-position base. Close hides it and broadcasts UIMAIN_TAB_NOSELECT so the
 * main tabs drop their selection.
 */
using UnityEngine;

public class NORNEREN_HelpPanel : NORNEREN_UITweenPosPanel
{
    public GameObject LXTY_Btn;//联系客服

    private UIButton m_CloseBtn;

    //初始化方法
    public override void Initialize()
    {
        base.Initialize();
        m_CloseBtn = transform.Find("closeBtn").GetComponent<UIButton>();
    }

    /// <summary>
    /// 注册事件方法
    /// </summary>
    public override void RegistEvent()
    {
        base.RegistEvent();
        m_CloseBtn.onClick.Add(new EventDelegate(delegate ()
        {
            HideSelf();
            NORNEREN_EventCenter.Broadcast(EGameEvent.UIMAIN_TAB_NOSELECT);
        }));
    }
}
