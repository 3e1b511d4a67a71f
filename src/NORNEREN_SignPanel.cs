/*
 * Seven-day sign-in panel. Initialize orders the sign lines by their m_SignDate. Start checks
 * whether a sign is due: if so it may reset the streak and offers the next day; otherwise it only
 * marks the signed days. SetSign marks past days as collected and binds signBtn to the first day
 * not yet taken. The reward is paid by SignInClick and doubled after a rewarded ad when the toggle
 * is on. OnEnable restarts the button pulse and sets the toggle from ad readiness.
 */
using UnityEngine;
using System.Collections.Generic;
using welvabex;
using System;
using DG.Tweening;

/// <summary>
/// 签到
/// </summary>
public class NORNEREN_SignPanel : NORNEREN_UITweenPosPanel
{
    private UIButton m_CloseBtn;//关闭按钮

    public UIToggle signDoubleToggle;
    public UILabel lable;

    public UIButton signBtn;
    public List<NORNEREN_SignLine> m_signeLines = new List<NORNEREN_SignLine>();
    //初始化方法
    public override void Initialize()
    {
        base.Initialize();
        m_CloseBtn = transform.Find("closeBtn").GetComponent<UIButton>();
        NORNEREN_SignLine[] signLines = transform.GetComponentsInChildren<NORNEREN_SignLine>();
        // For each day 1 to 7, the first line with that m_SignDate is added. A missing day is
        // skipped, which shortens the list and shifts later indices.
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < signLines.Length; j++)
            {
                if(signLines[j].m_SignDate == (NORNEREN_SignLine.NORNEREN_SignDate)(i+1))
                {
                    m_signeLines.Add(signLines[j]);
                    break;
                }
            }
        }
    }

    private void OnEnable()
    {
        PlayTweenToBig();
        // When the ad is ready, the toggle starts on. Otherwise it is hidden and off, so a click
        // takes the single-reward branch.
        if (LyAds.isAdReady("sign_double"))
        {
            signDoubleToggle.gameObject.SetActive(true);
            signDoubleToggle.value = true;
            lable.text = "看视频即可获得双倍奖励";
        }
        else
        {
            signDoubleToggle.gameObject.SetActive(false);
            signDoubleToggle.value = false;
            lable.text = "连续签到可获取更多钻石";
        }
    }

    public override void Start()
    {
        base.Start();
        if (GameSign.isNeedSign(NORNEREN_AppStart.norneren))
        {
            // Example: a count of 7, or a last sign two days back (interval 2 > 1), resets the
            // streak, so today is offered as day 1.
            if (GameSign.getSignNum(NORNEREN_AppStart.norneren) >= 7 || GameSign.getLastAndCurrentIntervalSignDay(NORNEREN_AppStart.norneren) > 1)
            {
                GameSign.resetSignNum(NORNEREN_AppStart.norneren);
            }

            SetSign((GameSign.getSignNum(NORNEREN_AppStart.norneren) + 1), true);
        }
        else
        {
            SetSign(GameSign.getSignNum(NORNEREN_AppStart.norneren), false);
        }
        
    }

    private void SetSign(int day,bool sign)
    {
        Debug.Log(m_signeLines.Count);
        if (sign)
        {
            for (int i = 0; i < m_signeLines.Count; i++)
            {
                if(i+1 < day)
                {

                    m_signeLines[i].SetGet();
                    signBtn.gameObject.SetActive(false);
                        
                }
                else
                {
                    signBtn.gameObject.SetActive(true);
                    // This copy gives the lambda today's index rather than the loop variable.
                    int m = i;
                    signBtn.onClick.Add(new EventDelegate(() => {
                        if (signDoubleToggle.value)
                        {
                            OpenAdResultCallback callback = delegate (bool isSucces)
                            {
                                if (!isSucces)
                                {
                                    LyGames.showToast("暂无视频广告，请稍后再试");
                                }
                            };
                            // The reward is paid only when the closed ad reports a reward. A
                            // failed open just shows a toast.
                            OnAdClosedCallback closedCallback = delegate (bool isReward)
                            {

                                if (isReward)
                                {
                                    SignInClick(day, 2);
                                    m_signeLines[m].SetEffectGet();
                                    signBtn.gameObject.SetActive(false);
                                }
                            };
                            LyAds.openAd("sign_double", callback, closedCallback);
                        }
                        else
                        {
                            SignInClick(day, 1);
                            m_signeLines[m].SetEffectGet();
                            signBtn.gameObject.SetActive(false);
                        }
                    }));
                    break;
                }
                    
            }
        }
        else
        {
            for (int i = 0; i < m_signeLines.Count; i++)
            {
                // <= includes today, which was already signed when no sign is due.
                if (i+1 <= day)
                {
                    m_signeLines[i].SetGet();
                    signBtn.gameObject.SetActive(false);
                }
                else
                {
                    break;
                }
            }
        }
    }

    private void SignInClick(int day, int num)
    {
        // The amount is picked inside the sign callback regardless of retcode, per day times num.
        // Example: day 3 with num 2 adds 160. A day outside 1 to 7 adds nothing.
        GameSign.sign(NORNEREN_AppStart.norneren, delegate (int retcode)
        {
            switch (day)
            {
                case 1:
                    GameRank.addSelfGoods(NORNEREN_AppStart.norneren, 1001, 30 * num, 0);
                    break;
                case 2:
                    GameRank.addSelfGoods(NORNEREN_AppStart.norneren, 1001, 50 * num, 0);
                    break;
                case 3:
                    GameRank.addSelfGoods(NORNEREN_AppStart.norneren, 1001, 80 * num, 0);
                    break;
                case 4:
                    GameRank.addSelfGoods(NORNEREN_AppStart.norneren, 1001, 100 * num, 0);
                    break;
                case 5:
                    GameRank.addSelfGoods(NORNEREN_AppStart.norneren, 1001, 120 * num, 0);
                    break;
                case 6:
                    GameRank.addSelfGoods(NORNEREN_AppStart.norneren, 1001, 150 * num, 0);
                    break;
                case 7:
                    GameRank.addSelfGoods(NORNEREN_AppStart.norneren, 1001, 180 * num, 0);
                    break;
                default:
                    break;
            }
            // Once the count reaches 2, the unlock-skin panel opens for Rush_sphere05 after each
            // sign.
            if(GameSign.getSignNum(NORNEREN_AppStart.norneren) >= 2)
                NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.UnLockSkinPanel, false, null, "rush", GameControl.Rush_sphere05);
        });
        // Sent when the GameSign.sign call returns, outside its callback. Listeners reread goods
        // 1001 when the event arrives.
        NORNEREN_EventCenter.Broadcast(EGameEvent.UIMAIN_GETMONRY);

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
            // Closing also switches off every line's effect.
            for (int i = 0; i < m_signeLines.Count; i++)
            {
                m_signeLines[i].SetEffectNotActivity();
            }
        }));
    }

    /// <summary>
    /// 签到按钮变大
    /// </summary>
    public void PlayTweenToBig()
    {
        // Big and small tweens call each other for an endless pulse of 1.5 s each way. The
        // button's running tween is killed first, so each OnEnable restarts the one chain.
        signBtn.transform.DOKill();
        signBtn.transform.DOScale(1.2f, 1.5f).SetEase(Ease.InOutCirc).OnComplete(delegate () {
            PlayTweenToSmall();
        }).Play();
    }

    /// <summary>
    /// 签到按钮变小
    /// </summary>
    public void PlayTweenToSmall()
    {
        // No DOKill here. PlayTweenToBig clears the chain when it restarts it.
        signBtn.transform.DOScale(1.0f, 1.5f).SetEase(Ease.InOutCirc).OnComplete(delegate () {
            PlayTweenToBig();
        }).Play();
    }
}
