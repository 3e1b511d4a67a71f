/*
 * Lets the player pick a start option (normal, speed or size) for a chosen scene type and then
 * starts the game. OnInit looks up the buttons and tick images under "BG". OnOpen resets the
 * choice to Speed and wires the click handlers, and OnClose removes them again. Init stores the
 * scene type that StartBtnEvent later passes to GameController. The Start button goes through
 * StartVideoBtnEvent: Normal starts at once with both buffs cleared, while Speed and Huge first
 * play a rewarded ad and start the game only if the ad reports a reward.
 */
using System;
using BlackHole.Loader;
using BlackHole.Managers;
using DalneNor.Base;
using welvabex;
using UnityEngine;
using UnityEngine.UI;

public class VideoBuffView : UIWindowBase
{
    public Button CloseBtn, StartBtn, NormalBtn, SpeedBtn, HugeBtn;
    public Image NormalTick, SpeedTick, HugeTick;
    /// <summary>
    /// Points at the tick image of the option currently selected; each option handler switches it
    /// and shows only that tick.
    /// </summary>
    private GameObject _curTick;
    /// <summary>
    /// Set by Init; chooses which scene StartBtnEvent starts and which analytics events it records.
    /// </summary>
    private SceneType _curType;
    private int _curBuff;
    /// <summary>
    /// The option the Start button acts on; reset to Speed on each OnOpen.
    /// </summary>
    private StartType startType;
    public override void OnInit()
    {
        CloseBtn = transform.Find("BG/CloseBtn").GetComponent<Button>();
        StartBtn = transform.Find("BG/StartBtn").GetComponent<Button>();
        NormalBtn = transform.Find("BG/Normal").GetComponent<Button>();
        SpeedBtn = transform.Find("BG/Speed").GetComponent<Button>();
        HugeBtn = transform.Find("BG/Huge").GetComponent<Button>();
        NormalTick = transform.Find("BG/Normal/Ntick").GetComponent<Image>();
        SpeedTick = transform.Find("BG/Speed/Stick").GetComponent<Image>();
        HugeTick = transform.Find("BG/Huge/Htick").GetComponent<Image>();
    }
    public override void OnOpen()
    {
        // Each open shows Speed as the default selection, matching startType below, so a reopened
        // window does not keep the last choice.
        _curTick = SpeedTick.gameObject;
        _curTick.gameObject.SetActive(true);
        NormalTick.gameObject.SetActive(false);
        HugeTick.gameObject.SetActive(false);
        startType = StartType.Speed;
        // Listeners are added on each open and removed in OnClose, so open and close must stay
        // paired or a click would run its handler more than once.
        AddEvent();
    }
    private void AddEvent()
    {
        CloseBtn.onClick.AddListener(CloseBtnEvent);
        StartBtn.onClick.AddListener(StartVideoBtnEvent);
        NormalBtn.onClick.AddListener(NormalBtnEvent);
        SpeedBtn.onClick.AddListener(SpeedBtnEvent);
        HugeBtn.onClick.AddListener(HugeBtnEvent);
    }
    private void CloseBtnEvent()
    {
        UIManager.Instance.CloseUIWindow("VideoBuffView", true, null, new object[0]);
        SoundManager.Instance.PlayButton();
    }
    private void StartBtnEvent()
    {
        // Each branch starts the scene, then opens a banner ad whose callback counts the mode and
        // the banner only when the ad opened successfully. A scene type not listed here starts
        // nothing but still closes the window.
        switch (_curType)
        {
            case SceneType.Single:
                {
                    GameController.Instance.OnStartGame(SceneType.Single);
                    OpenAdResultCallback singleBannerCallback = (bool isSuccess) =>
                    {
                        if (isSuccess)
                        {
                            LyAnalytics.eventNum("person_mode_count");
                            LyAnalytics.eventNum("ad_person_baner");
                        }
                    };
                    LyAds.openAd("banner", singleBannerCallback);
                    break;
                }
            case SceneType.Classic:
                {
                    GameController.Instance.OnStartGame(SceneType.Classic);
                    OpenAdResultCallback classicBannerCallback = (bool isSuccess) =>
                    {
                        if (isSuccess)
                        {
                            LyAnalytics.eventNum("classic_mode_count");
                            LyAnalytics.eventNum("ad_classic_baner");
                        }
                    };
                    LyAds.openAd("banner", classicBannerCallback);                   
                    break;
                }
            case SceneType.Battle:
                {
                    GameController.Instance.OnStartGame(SceneType.Battle);
                    OpenAdResultCallback battleBannerCallback = (bool isSuccess) =>
                    {
                        if (isSuccess)
                        {
                            LyAnalytics.eventNum("seek_mode_count");
                            LyAnalytics.eventNum("ad_seek_baner");
                        }
                    };
                    LyAds.openAd("banner", battleBannerCallback);
                    break;
                }
        }
        // Runs after whichever branch ran, closing this window and playing the button sound.
        CloseBtnEvent();
    }
    private void NormalBtnEvent()
    {
        // Each option handler hides the other two ticks and shows its own, so only one tick is
        // visible at a time.
        _curTick = NormalTick.gameObject;
        startType = StartType.Normal;
        _curTick.SetActive(true);
        SpeedTick.gameObject.SetActive(false);
        HugeTick.gameObject.SetActive(false);
    }
    private void SpeedBtnEvent()
    {
        startType = StartType.Speed;
        NormalTick.gameObject.SetActive(false);
        HugeTick.gameObject.SetActive(false);
        _curTick = SpeedTick.gameObject;
        _curTick.SetActive(true);
    }
    private void HugeBtnEvent()
    {
        startType = StartType.Huge;
        NormalTick.gameObject.SetActive(false);
        SpeedTick.gameObject.SetActive(false);
        _curTick = HugeTick.gameObject;
        _curTick.SetActive(true);
    }

    public override void OnClose()
    {
        // Clears every listener added in AddEvent, together with any others attached to these
        // buttons.
        NormalBtn.onClick.RemoveAllListeners();
        HugeBtn.onClick.RemoveAllListeners();
        SpeedBtn.onClick.RemoveAllListeners();
        CloseBtn.onClick.RemoveAllListeners();
        StartBtn.onClick.RemoveAllListeners();
    }
    private void StartVideoBtnEvent()
    {
        // The buff flags on LocalDataMgr are set before StartBtnEvent so the started game can read
        // them; at most one of HasSpeedBuff and HasSizeBuff is set true here.
        switch (startType)
        {
            case StartType.Normal:
                // Normal needs no ad: both buffs are cleared and the game starts right away.
                GarvedexGameKernel.Get<LocalDataMgr>().HasSpeedBuff = false;
                GarvedexGameKernel.Get<LocalDataMgr>().HasSizeBuff = false;
                StartBtnEvent();
                break;
            case StartType.Speed:
                {
                    OpenAdResultCallback callback = (bool isSucces) =>
                    {
                        if (isSucces)
                        {
                            // Music is muted while the video plays and restored from the saved
                            // "Setting_Music" value when it closes.
                            SoundManager.Instance.AdjustMusicVolume(0);
                        }
                    };

                    OnAdClosedCallback callback1 = (bool isReward) =>
                    {
                        // The music volume is restored whether or not a reward was granted;
                        // without a reward the game is not started and the window stays open.
                        SoundManager.Instance.AdjustMusicVolume(PlayerPrefs.GetFloat("Setting_Music"));
                        if (isReward)
                        {
                            GarvedexGameKernel.Get<LocalDataMgr>().HasSpeedBuff = true;
                            GarvedexGameKernel.Get<LocalDataMgr>().HasSizeBuff = false;
                            StartBtnEvent();
                        }
                    };
                    // The first callback reports whether the ad opened, the second runs when it
                    // closes and carries the reward result.
                    LyAds.openAd("start_hd_speed", callback, callback1);
                    break;

                }
            case StartType.Huge:
                {
                    OpenAdResultCallback callback = (bool isSucces) =>
                    {
                        if (isSucces)
                        {
                            SoundManager.Instance.AdjustMusicVolume(0);
                        }
                    };

                    OnAdClosedCallback callback1 = (bool isReward) =>
                    {
                        // Same flow as the Speed case, but the reward grants the size buff instead
                        // of the speed buff.
                        SoundManager.Instance.AdjustMusicVolume(PlayerPrefs.GetFloat("Setting_Music"));
                        if (isReward)
                        {
                            GarvedexGameKernel.Get<LocalDataMgr>().HasSpeedBuff = false;
                            GarvedexGameKernel.Get<LocalDataMgr>().HasSizeBuff = true;
                            StartBtnEvent();
                        }
                    };
                    LyAds.openAd("start_hd_size", callback, callback1);
                    break;

                }
        }
    }
    /// <summary>
    /// Called before Start is pressed so StartBtnEvent knows which scene to start.
    /// </summary>
    public void Init(SceneType type)
    {
        _curType = type;
    }
}

/// <summary>
/// Option chosen in VideoBuffView; Speed and Huge require a rewarded ad, Normal does not.
/// </summary>
public enum StartType
{
    Normal,
    Speed,
    Huge
}
