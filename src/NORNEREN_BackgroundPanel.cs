using UnityEngine;

/// <summary>
/// The main menu (BackgroundPanel): the diamonds, the tab bar that slides in the Sign, Setting,
/// Rankings, Skin and Help pages, and the Rush and Jump buttons, which start a mode through the
/// try-a-skin panel.
/// </summary>
public class NORNEREN_BackgroundPanel : NORNEREN_UIBase
{
    private const float PageWidth = 1080f;
    private const float SlideTime = 0.3f;

    /// <summary>The tab bar's pages, in the order of its buttons.</summary>
    private static readonly UINameEnum[] m_pages =
    {
        UINameEnum.SignPanel, UINameEnum.SettingPanel, UINameEnum.RankingsPanel, UINameEnum.SkinPanel, UINameEnum.HelpPanel
    };
    private static readonly string[] m_tabPaths =
    {
        "TabList/SignBtn", "TabList/SettingBtn", "TabList/RankingsBtn", "TabList/SkinBtn", "TabList/HelpBtn"
    };

    private UILabel m_diamond;
    private NORNEREN_CustomToggle[] m_tabs;
    private NORNEREN_TrySkinPanel m_trySkinPanel;
    private NORNEREN_MainTabPageSwitch m_pageSwitch;
    /// <summary>The open page's index, -1 while no tab is selected.</summary>
    private int m_curPage = -1;

    public override void Initialize()
    {
        m_diamond = transform.Find("Diamond/Label").GetComponent<UILabel>();
        m_trySkinPanel = transform.Find("TrySkinPanel").GetComponent<NORNEREN_TrySkinPanel>();
        m_pageSwitch = new NORNEREN_MainTabPageSwitch(new Vector3(-PageWidth, 0, 0), new Vector3(PageWidth, 0, 0));

        m_tabs = new NORNEREN_CustomToggle[m_pages.Length];
        for (int i = 0; i < m_pages.Length; i++)
        {
            int page = i;
            m_tabs[i] = transform.Find(m_tabPaths[i]).GetComponent<NORNEREN_CustomToggle>();
            m_tabs[i].GetComponent<UIButton>().onClick.Add(new EventDelegate(() => OpenPage(page)));
        }

        transform.Find("StartPanel/RushBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            StartMode(NORNEREN_SceneType.RushScene, "RushSkinConfig");
        }));
        transform.Find("StartPanel/JumpBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            StartMode(NORNEREN_SceneType.JumpyBallScene, "JumpSkinConfig");
        }));
        ShowDiamond();
    }

    public override void RegistEvent()
    {
        NORNEREN_EventCenter.AddListener(EGameEvent.UIMAIN_GETMONRY, ShowDiamond);
        NORNEREN_EventCenter.AddListener(EGameEvent.UIMAIN_TAB_NOSELECT, ClearTab);
    }

    public override void UnRegistEvent()
    {
        NORNEREN_EventCenter.RemoveListener(EGameEvent.UIMAIN_GETMONRY, ShowDiamond);
        NORNEREN_EventCenter.RemoveListener(EGameEvent.UIMAIN_TAB_NOSELECT, ClearTab);
    }

    /// <summary>
    /// Slides the open page out and the chosen one in, towards the side of the tab pressed.
    /// </summary>
    private void OpenPage(int page)
    {
        UINameEnum lastPage = m_curPage < 0 ? UINameEnum.Null : m_pages[m_curPage];
        m_pageSwitch.SwitchPage(lastPage, m_pages[page], SlideTime, page > m_curPage);
        if (m_curPage >= 0)
        {
            m_tabs[m_curPage].SetNotActivity();
        }
        m_tabs[page].SetActivity();
        m_curPage = page;
    }

    private void ClearTab()
    {
        for (int i = 0; i < m_tabs.Length; i++)
        {
            if (m_tabs[i].m_activityState)
            {
                m_tabs[i].SetNotActivity();
            }
        }
        m_curPage = -1;
    }

    private void ShowDiamond()
    {
        m_diamond.text = welvabex.GameRank.getSelfGoods(NORNEREN_AppStart.norneren, 1001, 0).ToString();
    }

    /// <summary>
    /// Opens the try-a-skin panel for the mode, with the mode's skin list; it starts the mode.
    /// </summary>
    private void StartMode(NORNEREN_SceneType mode, string skinConfig)
    {
        m_trySkinPanel.currentType = mode;
        m_trySkinPanel.m_SkinConfig = Resources.Load<NORNEREN_RushSkinConfig>("NORNEREN/DataConfig/" + skinConfig);
        m_trySkinPanel.gameObject.SetActive(true);
    }

    public override void UnInitialize()
    {
    }
}
