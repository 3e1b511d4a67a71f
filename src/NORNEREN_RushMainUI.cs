/*
 * In-run display of goods 1001, the score and a stop button. Scores arrive through the
 * RUSH_ADDSCORE event, and ShowScore adds praise tips at milestones before writing the number.
 * Start opens a banner ad and listens for UIMAIN_GETMONRY to reread the goods count. Update
 * reveals the score label once the run is active.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using welvabex;

/// <summary>
/// 无限跑主UI
/// </summary>
public class NORNEREN_RushMainUI : NORNEREN_UIBase
{

    public UILabel m_DiamondNum;
    public UILabel m_score;
    private UIButton m_stopBtn;

    public enum RushScoreType
    {
        none,
        score_100,
        score_1000
    }

    /// <summary>
    /// Moves only forward, from none to score_100 to score_1000, giving one tip per step for the
    /// life of this panel.
    /// </summary>
    private RushScoreType m_RushScoreType;
    /// <summary>
    /// Number of 3000-point steps already praised.
    /// </summary>
    private int m_curThousandNum;
    private Callback m_refreshDiamond;

    public List<string> m_TipString = new List<string>() { "膜拜大神!", "厉害了！", "666！" };

    //初始化方法
    public override void Initialize()
    {
        m_DiamondNum = transform.Find("Diamond/Label").GetComponent<UILabel>();
        m_score = transform.Find("Score").GetComponent<UILabel>();
        m_stopBtn = transform.Find("StopBtn").GetComponent<UIButton>();
    }

    public override void Show(bool isResident)
    {
        base.Show(isResident);
        m_DiamondNum.text = GameRank.getSelfGoods(NORNEREN_AppStart.norneren, 1001, 0).ToString();
        // The displayed score is the sum of the rush score and the zaw score.
        ShowScore(NORNEREN_MonoSingleton<GameControl>.GetInstance.m_RushScroe + NORNEREN_MonoSingleton<GameControl>.GetInstance.zawScroe);
    }

    public override void Start()
    {
        base.Start();
        OpenAdResultCallback callback = delegate (bool isSuccess)
        {
            if (isSuccess)
            {
                LyAnalytics.eventNum("rush_banner");
            }
        };
        // The banner closes and the diamond listener added here is removed in OnDestroy.
        LyAds.openAd("banner", callback);
        m_refreshDiamond = delegate
        {
            m_DiamondNum.text = GameRank.getSelfGoods(NORNEREN_AppStart.norneren, 1001, 0).ToString();
        };
        NORNEREN_EventCenter.AddListener(EGameEvent.UIMAIN_GETMONRY, m_refreshDiamond);
    }

    private void OnDestroy()
    {
        LyAds.closeAllBannerAd();
        NORNEREN_EventCenter.RemoveListener(EGameEvent.UIMAIN_GETMONRY, m_refreshDiamond);
    }

    /// <summary>
    /// 注册事件方法
    /// </summary>
    public override void RegistEvent()
    {
        NORNEREN_EventCenter.AddListener<int>(EGameEvent.RUSH_ADDSCORE, ShowScore);

        m_stopBtn.onClick.Add(new EventDelegate(delegate ()
        {
            NORNEREN_RushGameControl.inistace.Stop(true);
        }));
    }

    /// <summary>
    /// 显示分数
    /// </summary>
    /// <param name="score"></param>
    private void ShowScore(int score)
    {
        // Only one step is counted per call. Example: the first call with 6100 gives 6100/3000 = 2
        // > 0, so the count becomes 1; the next call gives 2 > 1, so it becomes 2. While a step
        // fires, the 100/1000 checks wait for a later call.
        if (score / 3000 > m_curThousandNum)
        {
            m_curThousandNum++;
            // Random.Range with ints excludes the maximum, so indices 0 to 2 match the three
            // entries. The literal 3 must change if the list does.
            NORNEREN_MonoSingleton<GameControl>.GetInstance.myTip.ShowWordTip(m_TipString[UnityEngine.Random.Range(0, 3)], new Color(248f / 255f, 112f / 255f, 16f / 255f));
        }
        else
        {
            if (score >= 1000)
            {
                // score_1000 is reached only from score_100.
                if (m_RushScoreType == RushScoreType.score_100)
                {
                    m_RushScoreType = RushScoreType.score_1000;
                    NORNEREN_MonoSingleton<GameControl>.GetInstance.myTip.ShowWordTip("不错嘛!", new Color(248f / 255f, 112f / 255f, 16f / 255f));
                }
            }
            else if (score >= 100 && m_RushScoreType == RushScoreType.none)
            {
                m_RushScoreType = RushScoreType.score_100;
                NORNEREN_MonoSingleton<GameControl>.GetInstance.myTip.ShowWordTip("Let's Go!", new Color(248f / 255f, 112f / 255f, 16f / 255f));
            }
        }

        m_score.text = score.ToString();
    }

    /// <summary>
    /// 反初始化方法（释放一些UI控件的引用）
    /// </summary>
    public override void UnInitialize()
    {

    }

    /// <summary>
    /// Shows the score label once the run reports IsRun, if it is hidden at that point.
    /// </summary>
    private void Update()
    {
        if (m_score != null)
        {
            if (!m_score.gameObject.activeSelf)
            {
                if (NORNEREN_RushGameControl.inistace.IsRun)
                {
                    m_score.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 反注册事件方法
    /// </summary>
    public override void UnRegistEvent()
    {
        // Pairs with the AddListener in RegistEvent.
        NORNEREN_EventCenter.RemoveListener<int>(EGameEvent.RUSH_ADDSCORE, ShowScore);
    }
}
