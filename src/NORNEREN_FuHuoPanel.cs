/*
 * Revive offer with a ten-second countdown. Each Show finds the controls and binds the three
 * buttons to callbacks passed in args: args[0] for diamond, args[1] for video, args[2] for close.
 * Each handler stops the timer before calling its callback. The diamond button appears only when
 * goods 1001 reaches reliveDiamond, and the video button only when the relive ad is ready. If the
 * countdown reaches zero, the game ends through the controller that matches the active scene.
 * OnDisable clears handlers and the timer so the next Show starts fresh.
 */
using UnityEngine;

public class NORNEREN_FuHuoPanel : NORNEREN_UIBase
{

    /// <summary>
    /// 视频复活按钮
    /// </summary>
    public UIButton m_videoBtn;
    /// <summary>
    /// 钻石复活按钮
    /// </summary>
    public UIButton m_diamondBtn;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIButton m_closeBtn;

    /// <summary>
    /// 倒计时时间
    /// </summary>
    public UILabel time_t;
    /// <summary>
    /// Seconds remaining, set to 10 on each Show and lowered by UpdateTime.
    /// </summary>
    private int curTime;

    //初始化方法
    public override void Initialize()
    {
    }
    public override void Show(bool isResident, ShowCB showCB, params object[] args)
    {
        base.Show(isResident, showCB, args);
        // Controls are looked up on every Show rather than in Initialize.
        m_videoBtn = transform.Find("Rankback/video").GetComponent<UIButton>();
        m_diamondBtn = transform.Find("Rankback/diamond").GetComponent<UIButton>();
        m_closeBtn = transform.Find("close").GetComponent<UIButton>();
        time_t = transform.Find("time_t").GetComponent<UILabel>();

        m_videoBtn.onClick.Add(new EventDelegate(delegate ()
        {
            CancelInvoke("UpdateTime");
            // Callers must pass at least three EventDelegate.Callback values in this order, or the
            // cast or index fails when the button is clicked.
            EventDelegate.Callback action = (EventDelegate.Callback)args[1];
            action();
        }));

        m_diamondBtn.onClick.Add(new EventDelegate(delegate ()
        {
            CancelInvoke("UpdateTime");
            EventDelegate.Callback action = (EventDelegate.Callback)args[0];
            action();
        }));
        m_closeBtn.onClick.Add(new EventDelegate(delegate ()
        {
            CancelInvoke("UpdateTime");
            EventDelegate.Callback action = (EventDelegate.Callback)args[2];
            action();
        }));

        curTime = 10;
        time_t.text = curTime.ToString();
        // Example: the label shows 10, then after one second 9, and after ten ticks 0 triggers the
        // timeout.
        InvokeRepeating("UpdateTime",1,1);

        m_videoBtn.gameObject.SetActive(false);
        m_diamondBtn.gameObject.SetActive(false);
        // Both buttons are hidden first, then re-enabled one by one, so either, both or neither
        // may appear. Close stays available.
        if (welvabex.GameRank.getSelfGoods(NORNEREN_AppStart.norneren, 1001, 0) >= NORNEREN_JumpConst.reliveDiamond)
        {
            m_diamondBtn.gameObject.SetActive(true);
        }
        if (welvabex.LyAds.isAdReady(NORNEREN_JumpConst.Ad_relive_video))
        {
            m_videoBtn.gameObject.SetActive(true);
        }
    }

    private void OnDisable()
    {
        // These clears pair with the Add calls in Show. Without them, each Show would add one more
        // handler per button.
        m_videoBtn.onClick.Clear();
        m_diamondBtn.onClick.Clear();
        m_closeBtn.onClick.Clear();
        CancelInvoke("UpdateTime");
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    private void UpdateTime()
    {
        curTime--;
        time_t.text = curTime.ToString();
        if(curTime == 0)
        {
            CancelInvoke("UpdateTime");
            // The scene name decides which controller ends the game: JumpyBallScene uses the jump
            // controller, and any other scene uses the rush control.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "JumpyBallScene")
            {
                NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.ShowGameEnd();
            }
            else
            {
                NORNEREN_RushGameControl.inistace.ShowEndUI();
            }
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.HideUI(UINameEnum.FuHuoPanel);
        }
    }

    /// <summary>
    /// 注册事件方法
    /// </summary>
    public override void RegistEvent()
    {
    }

    #region 反初始化与反注册
    /// <summary>
    /// 反初始化方法（释放一些UI控件的引用）
    /// </summary>
    public override void UnInitialize()
    {
    }

    /// <summary>
    /// 反注册事件方法
    /// </summary>
    public override void UnRegistEvent()
    {
    }
    #endregion
}
