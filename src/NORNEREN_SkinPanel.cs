/*
 * Skin choice panel: closing it hides the panel, clears the main tab selection and broadcasts the
 * skin selected in each of its two skin lists.
 */
using UnityEngine;
using welvabex;

public class NORNEREN_SkinPanel : NORNEREN_UITweenPosPanel
{
    public GameObject LXTY_Btn;

    private UIButton m_CloseBtn;
    private NORNEREN_CreateSkinList[] m_CreateSkinList;

    public override void Initialize()
    {
        base.Initialize();
        this.m_CloseBtn = this.transform.Find("closeBtn").GetComponent<UIButton>();
        m_CreateSkinList = transform.GetComponentsInChildren<NORNEREN_CreateSkinList>();
    }

    public override void RegistEvent()
    {
        base.RegistEvent();
        m_CloseBtn.onClick.Add(new EventDelegate(delegate()
        {
            HideSelf();
            NORNEREN_EventCenter.Broadcast(EGameEvent.UIMAIN_TAB_NOSELECT);
            // Index 0 drives the rush event and index 1 the LXTY one, so two skin lists must be
            // found among the children, each with a selected skin.
            NORNEREN_EventCenter.Broadcast(EGameEvent.RUSH_CHANGSKIN, m_CreateSkinList[0].m_curSelectBallSkin.m_BallObj.m_name);
            NORNEREN_EventCenter.Broadcast(EGameEvent.LXTY_CHANGSKIN, m_CreateSkinList[1].m_curSelectBallSkin.m_BallObj.m_name);
        }));
    }
}
