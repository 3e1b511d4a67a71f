/*
 * Ranking panel. Initialize collects the rank-info children once, and each Show asks every one of
 * them to refresh. Close hides the panel and broadcasts UIMAIN_TAB_NOSELECT.
 */
using UnityEngine;
using welvabex;

/// <summary>
/// 排行榜页面
/// </summary>
public class NORNEREN_RankingPanel : NORNEREN_UITweenPosPanel
{
    public GameObject LXTY_Btn;//联系客服
    private UIButton m_CloseBtn;

    private GameObject m_copyInst;

    NORNEREN_RankInfo[] m_rankInfoList;

    //初始化方法
    public override void Initialize()
    {
        base.Initialize();
        m_CloseBtn = transform.Find("closeBtn").GetComponent<UIButton>();
        // GetComponentsInChildren skips inactive objects by default, so entries inactive at
        // Initialize are never refreshed.
        m_rankInfoList = transform.GetComponentsInChildren<NORNEREN_RankInfo>();
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Show(bool isResident, ShowCB showCB, params object[] args)
    {
        base.Show(isResident, showCB, args);
        for (int i = 0; i < m_rankInfoList.Length; i++)
        {
            m_rankInfoList[i].Show();
        }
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
