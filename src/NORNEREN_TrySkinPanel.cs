/*
 * Offers the player a trial of up to four unowned skins before a game starts, for the rush or
 * jumpy ball mode set by currentType. OnEnable fills skinName from the skin config and picks a
 * layout. The try button reads skinName and the checked toggle, plays a rewarded ad, and on reward
 * grants the skin and starts the mode. The jump-over button and an empty list start the mode at
 * once, and the close button returns to the start panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using welvabex;
using WFramework;

public class NORNEREN_TrySkinPanel : NORNEREN_UIBase
{
    public UIButton closeBtn;
    public UIButton trySkinBtn;
    public UIButton jumpOverBtn;
    public NORNEREN_SceneType currentType;
    public GameObject[] skinItems;
    public GameObject skin;
    public GameObject startPanel;
    public GameObject tabList;

    /// <summary>
    /// Sprite names of the form type_name_tex; StartWithLimitSkin splits them on underscores to
    /// recover the type and the skin name, so OnEnable must have filled this list first.
    /// </summary>
    private List<string> skinName;

    public NORNEREN_RushSkinConfig m_SkinConfig;

    /// <summary>
    /// Close undoes what OnEnable hides, bringing back the start panel and tab list.
    /// </summary>
    public override void Initialize()
    {
        closeBtn.onClick.Add(new EventDelegate(delegate()
        {
            startPanel.SetActive(true);
            tabList.SetActive(true);
            gameObject.SetActive(false);
        }));

        // Assigned with =, so it replaces any click handler already on this listener instead of
        // adding one.
        UIEventListener.Get(trySkinBtn.gameObject).onClick = StartWithLimitSkin;

        jumpOverBtn.onClick.Add(new EventDelegate(delegate() 
        {
            StartDirectly();
        }));
    }

    public void OnEnable()
    {
        // Rebuilt on every enable, so ownership changes since the last opening are picked up.
        skinName = new List<string>();
        if (currentType == NORNEREN_SceneType.RushScene)
        {
            for (int i = 0; i < m_SkinConfig.m_SkinNameList.Count; i++)
            {
                // Once four names are collected the next pass breaks out, so later skins in the
                // config are not scanned.
                if (skinName.Count < 4)
                {
                    //判断是否有该皮肤，如果有不添加，没有则添加
                    if (GameRank.getSelfGoods(NORNEREN_AppStart.norneren, GameControl.GetInstance.GetRushSkinID(m_SkinConfig.m_SkinNameList[i].name), 0) == 0)
                    {
                        string skinImage = string.Format("{0}_{1}_tex", "rush", m_SkinConfig.m_SkinNameList[i].name);
                        skinName.Add(skinImage);
                    }
                }
                else
                {
                    break;
                }
            }
        }
        else if (currentType == NORNEREN_SceneType.JumpyBallScene)
        {
            // The expiry check comes before the cap check, so a trial skin that ran out has its
            // deadline cleared and count set to 0 and is then offered again in the same pass;
            // skins after the break are not checked.
            for (int i = 0; i < m_SkinConfig.m_SkinNameList.Count; i++)
            {
                if (LimitTimeMgr.Instance.CheckVideoSkin("jump_" + m_SkinConfig.m_SkinNameList[i].name)) //检测皮肤是否到期
                {
                    LimitTimeMgr.Instance.SetVideoSkinDeadline("jump_" + m_SkinConfig.m_SkinNameList[i].name, string.Empty);//设置皮肤到期
                    GameRank.setSelfGoods(NORNEREN_AppStart.norneren, GameControl.GetInstance.GetJumpSkinID(m_SkinConfig.m_SkinNameList[i].name), 0); //将皮肤数量置为0
                }

                if (skinName.Count < 4)
                {
                    //判断是否有该皮肤，如果有不添加，没有则添加
                    if (GameRank.getSelfGoods(NORNEREN_AppStart.norneren, GameControl.GetInstance.GetJumpSkinID(m_SkinConfig.m_SkinNameList[i].name), 0) == 0)
                    {
                        string skinImage = string.Format("{0}_{1}_tex", "jump", m_SkinConfig.m_SkinNameList[i].name);
                        skinName.Add(skinImage);
                    }
                }
                else
                {
                    break;
                }
            }
        }
        // Two or more skins use the toggle grid, exactly one uses the single skin image, and none
        // starts the mode at once; the tween and panel hiding below still run after StartDirectly.
        if (skinName.Count > 1)
        {
            skin.SetActive(false);
            transform.Find("SkinTipsPanel/bg/rushSkinItems").gameObject.SetActive(true);
            // The first slot is checked and the rest unchecked; with two skins and four slots,
            // slots 2 and 3 get the skin_mask sprite.
            for (int i = 0; i < skinItems.Length; i++)
            {//显示皮肤
                if (i == 0)
                {
                    skinItems[i].GetComponent<UIToggle>().Set(true, true);
                }
                else
                {
                    skinItems[i].GetComponent<UIToggle>().Set(false, true);
                }

                if (i < skinName.Count)
                {
                    skinItems[i].GetComponent<UISprite>().spriteName = skinName[i];
                }
                else
                {
                    skinItems[i].GetComponent<UISprite>().spriteName = "skin_mask";
                }
            }
        }
        else if (skinName.Count == 1)
        {
            skin.SetActive(true);
            skin.GetComponent<UISprite>().spriteName = skinName[0];
            transform.Find("SkinTipsPanel/bg/rushSkinItems").gameObject.SetActive(false);
        }
        else
        {
            StartDirectly();
        }
        PlayTweenToBig();
        startPanel.SetActive(false);
        tabList.SetActive(false);
    }

    public void StartWithLimitSkin(GameObject tryBtn)
    {
        // The last checked toggle of an offered skin wins (an empty slot or the hidden grid of the
        // one-skin layout does not count); with none checked, the first skin is used.
        int index = 0;
        for (int i = 0; i < skinItems.Length; i++)
        {
            if (i < skinName.Count && skinItems[i].GetComponent<UIToggle>().value)
            {
                index = i;
            }
        }
        // For jump_red_tex this gives type jump and id red.
        string type = skinName[index].Split('_')[0];
        String id = skinName[index].Split('_')[1];

        // Reports only a failure to open the ad, as a toast.
        OpenAdResultCallback openAdResult = delegate(bool isSucces)
        {
            if (!isSucces)
            {
                welvabex.LyGames.showToast("暂无视频广告，请稍后再试");
            }
        };

        // Only a rewarded close grants anything: the trial time is stored under type_id, the key
        // OnEnable checks for jump skins, the count is set to 1, the change is broadcast and the
        // mode starts; otherwise the panel stays open.
        OnAdClosedCallback onAdClosedAct = delegate(bool isReward)
        {
            if (isReward)
            {
                //设置时间
                LimitTimeMgr.Instance.SetVideoSkinTime(type + "_" + id);
                if (type == "rush")
                {
                    welvabex.GameRank.setSelfGoods(NORNEREN_AppStart.norneren, GameControl.GetInstance.GetRushSkinID(id), 1);
                    NORNEREN_EventCenter.Broadcast(EGameEvent.RUSH_CHANGSKIN, id);
                }
                else if (type == "jump")
                {
                    welvabex.GameRank.setSelfGoods(NORNEREN_AppStart.norneren, GameControl.GetInstance.GetJumpSkinID(id), 1);
                    NORNEREN_EventCenter.Broadcast(EGameEvent.LXTY_CHANGSKIN, id);
                }
                StartDirectly();
            }
        };
        welvabex.LyAds.openAd("skin_unlock", openAdResult, onAdClosedAct);
    }

    /// <summary>
    /// Rush destroys all UI and shows the loading panel with RushScene; jumpy ball shows the camera
    /// mask and hands it the scene load; any other type only hides this panel.
    /// </summary>
    private void StartDirectly()
    {
        switch (currentType)
        {
            case NORNEREN_SceneType.RushScene:
                if (NORNEREN_AppStart.isOpenSkd)
                {
                    welvabex.LyAnalytics.eventNum("count_rush_mode");
                }
                NORNEREN_UIManager.GetInstance.DestroyAll();
                NORNEREN_UIManager.GetInstance.ShowUI(UINameEnum.LoadingPanel, false, null, "RushScene");
                break;
            case NORNEREN_SceneType.JumpyBallScene:
                if (NORNEREN_AppStart.isOpenSkd)
                {
                    OpenAdResultCallback openAdResult = delegate(bool isSuccess)
                    {
                        if (isSuccess)
                        {
                            welvabex.LyAnalytics.eventNum("helix_banner");
                        }
                    };
                    welvabex.LyAds.openAd("banner", openAdResult);
                    welvabex.LyAnalytics.eventNum("count_helix_mode");
                }
                NORNEREN_UIManager.GetInstance.ShowUI(UINameEnum.CameraMask, true, delegate()
                {
                    // The load and the UI teardown happen in the callback given to ShowUI, not at
                    // once.
                    SceneManager.LoadScene("JumpyBallScene");
                    NORNEREN_UIManager.GetInstance.DestroyAll();
                });
                break;
            default:
                break;
        }
        gameObject.SetActive(false);
    }

    public void PlayTweenToBig()
    {
        // Together with PlayTweenToSmall this pulses the button between scale 1 and 1.2, taking
        // 1.5 seconds each way, with no end. The button's running tween is killed first, so each
        // opening restarts the one chain.
        trySkinBtn.transform.DOKill();
        trySkinBtn.transform.DOScale(1.2f, 1.5f).SetEase(Ease.InOutCirc).OnComplete(delegate()
        {
            PlayTweenToSmall();
        }).Play();
    }

    public void PlayTweenToSmall()
    {
        trySkinBtn.transform.DOScale(1f, 1.5f).SetEase(Ease.InOutCirc).OnComplete(delegate()
        {
            PlayTweenToBig();
        }).Play();
    }

    private void OnDisable()
    {
        // Replaces the config with a fresh instance, so the next OnEnable reads this new object's
        // skin list rather than the one assigned before.
        m_SkinConfig = new NORNEREN_RushSkinConfig();
    }


    /// <summary>
    /// Nothing is registered or released here; button handlers are attached in Initialize.
    /// </summary>
    public override void RegistEvent()
    {
        
    }

    public override void UnInitialize()
    {
        
    }

    public override void UnRegistEvent()
    {
        
    }
}
