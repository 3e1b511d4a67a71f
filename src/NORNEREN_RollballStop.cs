/*
 * In-game HUD showing the score, best score, diamond count, a first-play tip and the pause button.
 * Initialize registers the panel as the controller's ballUI, which AddScore needs before it shows
 * scores. The tip shows while saved goods LxtyXSYD is 0, until SetKey stores 1. The pause button
 * requests an ad, pauses the controller, mutes the music and opens the stop panel.
 */
using System;
using UnityEngine;


public class NORNEREN_RollballStop : NORNEREN_UIBase
{
    private string _key = "firstBall";

    public UIButton StopButton;

    private GameObject control;

    private UILabel score_t;

    private UILabel highScore_t;

    private UILabel diamond_t;

    private UILabel tip_t;
    private Camera mainCamera;
    public override void Initialize()
    {
        NORNEREN_JumpController.GetInstance.ballUI = this;
        this.control = GameObject.Find("Control");
        this.score_t = base.transform.Find("Score").GetComponent<UILabel>();
        this.highScore_t = base.transform.Find("TopScore").GetComponent<UILabel>();
        this.tip_t = base.transform.Find("Tip").GetComponent<UILabel>();
        this.diamond_t = base.transform.Find("Diamond/Label").GetComponent<UILabel>();
        // The best score comes from the rank service only when isOpenSkd is set; otherwise 0 is
        // shown.
        if (NORNEREN_AppStart.isOpenSkd)
        {
            this.highScore_t.text = "[b]最高分:[-] " + welvabex.GameRank.getSelfInfo(NORNEREN_AppStart.norneren_lxty).score_all;
        }
        else
        {
            this.highScore_t.text = "[b]最高分:[-] 0";
        }
        if (welvabex.GameRank.getSelfGoods(NORNEREN_AppStart.norneren, GameControl.LxtyXSYD, 0) == 0)
        {
            this.ShowTip();
        }
        this.SetDiamond();
    }

    public override void Start()
    {
        base.Start();
        // mainCamera is cached here, so GetDiamondPos works only after Start.
        mainCamera = Camera.main;
    }

    public Vector3 GetDiamondPos()
    {
        // This screen point is 40 px from the left and 30 px below the top. Its world position is
        // returned with z forced to -3.
        Vector3 screenPoint = new Vector3(40, Screen.height - 30, 0);

        Debug.Log(screenPoint+"         "+mainCamera.ScreenToWorldPoint(screenPoint));
        Vector3 worldPoint = mainCamera.ScreenToWorldPoint(screenPoint);
        return new Vector3(worldPoint.x, worldPoint.y, -3f);
    }

    public override void RegistEvent()
    {
        // Clearing first means repeated registration leaves a single listener.
        this.StopButton.onClick.Clear();
        this.StopButton.onClick.Add(new EventDelegate(delegate ()
        {
            welvabex.OpenAdResultCallback openAdResultCallback = delegate (bool isSuccess)
            {
                if (isSuccess)
                {
                    welvabex.LyAnalytics.eventNum(NORNEREN_JumpConst.Umeng_helix_pause, null);
                }
            };
            welvabex.LyAds.openAd(NORNEREN_JumpConst.Ad_helix_pause, openAdResultCallback, null);
            // Pause(true) sets the controller's isDie, so the helix orbit stops while the stop
            // panel is open.
            NORNEREN_JumpController.GetInstance.Pause(true);
            NORNEREN_JumpController.GetInstance.SetMusicMute(true);
            NORNEREN_UIManager.GetInstance.ShowUI(UINameEnum.StopPanel, false, null, Array.Empty<object>());
        }));
    }

    public override void UnInitialize()
    {
    }

    public override void UnRegistEvent()
    {
    }

    public void ShowTip()
    {
        this.tip_t.gameObject.SetActive(true);
    }

    public void HideTip()
    {
        if (this.tip_t.gameObject.activeSelf)
        {
            this.tip_t.gameObject.SetActive(false);
        }
    }

    public void SetKey()
    {
        welvabex.GameRank.setSelfGoods(NORNEREN_AppStart.norneren, GameControl.LxtyXSYD, 1);
    }

    private void OnEnable()
    {
        // Refreshes the shown score from the controller each time the panel is re-enabled.
        this.SetScore(NORNEREN_JumpController.GetInstance.curScore);
    }

    public void SetScore(int _score)
    {
        this.score_t.text = _score.ToString();
    }

    public void SetDiamond()
    {
        // Reads the saved diamond goods (id 1001), not the controller's cached field.
        int selfGoods = welvabex.GameRank.getSelfGoods(NORNEREN_AppStart.norneren, 1001, 0);
        this.diamond_t.text = selfGoods.ToString();
    }
}
