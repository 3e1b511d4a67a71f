/*
 * Shows a window that lets the player page through time-limited skins and unlock the shown one by
 * watching a rewarded ad. OnInit finds the child widgets and builds the mediator. OnOpen wires the
 * buttons, shows the lock and mask, and asks the mediator for the skin list, which comes back
 * through AddValue. AddValue fills _skinDic and _skinIds and makes the first entry current; the
 * arrow handlers move _curSkinIdx through _skinIds and refresh the picture, lock state and ad
 * button. OnClose empties the collections and removes the listeners.
 */
using System.Collections.Generic;
using BlackHole.Managers;
using DalneNor.Base;
using Multiplayer;
using welvabex;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using welvabexAPIs;
using BlackHole.Global;
using GameRank = BlackHole.Global.GameRank;

public class LimitTimeView : UIWindowBase
{
    #region 变量

    public Image Skin_Img;
    public Image Lock_Img;
    public Image Mask_Img;
    public Button LeftArrow;
    public Button RightArrow;
    public Button CloseBtn;
    public Button ViewBtn;

    //   /$$   /$$           /$$ /$$
    //  | $$  | $$          | $$|__/
    //  | $$  | $$  /$$$$$$ | $$ /$$  /$$$$$$  /$$$$$$$   /$$$$$$$
    //  | $$  | $$ /$$__  $$| $$| $$ |____  $$| $$__  $$ /$$_____/
    //  | $$  | $$| $$  \ $$| $$| $$  /$$$$$$$| $$  \ $$|  $$$$$$
    //  | $$  | $$| $$  | $$| $$| $$ /$$__  $$| $$  | $$ \____  $$
    //  |  $$$$$$/|  $$$$$$/| $$| $$|  $$$$$$$| $$  | $$ /$$$$$$$/
    //   \______/  \______/ |__/|__/ \_______/|__/  |__/|_______/
    private LimitTimeViewMediator _limitTimeViewMediator;

    /// <summary>
    /// Skins shown in the window, keyed by skin id; _skinIds holds the same keys in the order
    /// AddValue added them, and _curSkinIdx indexes that list.
    /// </summary>
    private Dictionary<string, VideoSkinInfo> _skinDic;
    private List<string> _skinIds;
    public string _curSkinID;
    private string _curSkinName;
    private int _curSkinIdx;
    private int _lastTime;
    private Coroutine count;

    #endregion

    public override void OnInit()
    {
        _limitTimeViewMediator     = new LimitTimeViewMediator(typeof(LimitTimeView).Name, this);
        this._skinDic              = new Dictionary<string, VideoSkinInfo>();
        this._skinIds              = new List<string>();
        this.Skin_Img              = transform.Find("Win/Skin").GetComponent<Image>();
        this.Lock_Img              = transform.Find("Win/Lock").GetComponent<Image>();
        this.Mask_Img              = transform.Find("Win/Mask").GetComponent<Image>();
        this.LeftArrow             = transform.Find("Win/LeftArrow").GetComponent<Button>();
        this.RightArrow            = transform.Find("Win/RightArrow").GetComponent<Button>();
        this.CloseBtn              = transform.Find("Win/CloseBtn").GetComponent<Button>();
        this.ViewBtn               = transform.Find("Win/ViewBtn").GetComponent<Button>();
    }

    public override void OnOpen()
    {
        this.CloseBtn.onClick.AddListener(CloseBtnEvent);
        this.ViewBtn.onClick.AddListener(ViewBtnEvent);
        this.LeftArrow.onClick.AddListener(LeftArrEvent);
        this.RightArrow.onClick.AddListener(RightArrEvent);
        // The window opens locked; SetSkinSprite removes the lock only for an owned skin.
        Lock_Img.gameObject.SetActive(true);
        Mask_Img.gameObject.SetActive(true);
        _limitTimeViewMediator.SetValue();
    }

    public override void OnClose()
    {
        // Clearing is needed because AddValue uses Dictionary.Add, which throws when the same skin
        // key is added again on the next open.
        _skinDic.Clear();
        _skinIds.Clear();
        this._curSkinID  = null;
        this._curSkinIdx = 0;
        _curSkinName     = null;
        // Matches the AddListener calls in OnOpen; without it each reopening would run every
        // handler once more per click.
        RemoveAllListener();
    }

    private void RemoveAllListener()
    {
        this.CloseBtn.onClick.RemoveAllListeners();
        this.ViewBtn.onClick.RemoveAllListeners();
        this.LeftArrow.onClick.RemoveAllListeners();
        this.RightArrow.onClick.RemoveAllListeners();
        
    }

    private void CloseBtnEvent()
    {
        _limitTimeViewMediator.CloseBtnEvent();
    }

    private void ViewBtnEvent()
    {
        // Runs when the ad tries to open: music is muted while it plays, and a toast is shown when
        // no ad could be opened.
        welvabex.OpenAdResultCallback cb = delegate(bool isSucces)
        {
            if (isSucces)
            {
                SoundManager.Instance.AdjustMusicVolume(0.0f);
            }
            else
            {
                LyGames.showToast("暂无视频广告，请稍后再试");
            }
        };

        // Runs when the ad closes: the saved music volume comes back; only a rewarded view saves the
        // unlock time and closes the window.
        welvabex.OnAdClosedCallback closeCb = (bool isReward) =>
        {
            SoundManager.Instance.AdjustMusicVolume(PlayerPrefs.GetFloat("Setting_Music"));
            if (isReward)
            {
                // Stores the unlock time for the shown skin, then shows it unlocked and lets
                // GameController recheck skin unlocks before the window closes.
                GarvedexGameKernel.Get<LocalDataMgr>().SetVideoSkinTime(_curSkinID);
                SetUnlock();
                GameController.Instance.CheckSkinUnlock();
                _limitTimeViewMediator.CloseBtnEvent();
                LyGames.showToast("解锁成功");
            }
        };
        // Ad placement "home_mfpi" gets both callbacks; nothing is unlocked unless closeCb reports
        // a reward.
        LyAds.openAd("home_mfpi", cb, closeCb);
    }

    /// <summary>
    /// Steps one skin back. At index 0 it only hides the left arrow and shows the right one.
    /// Otherwise, after the new picture loads, the entry's isUnlock decides the final lock state
    /// and ad button, overriding what SetSkinSprite set.
    /// </summary>
    private void LeftArrEvent()
    {
        if (this._curSkinIdx != 0)
        {
            _curSkinIdx--;
            VideoSkinInfo videoSkinInfo = this._skinDic[this._skinIds[this._curSkinIdx]];
            _curSkinName = videoSkinInfo.name;
            SetSkinSprite();
            RightArrow.gameObject.SetActive(true);
            if (this._curSkinIdx == 0)
            {
                LeftArrow.gameObject.SetActive(false);
            }

            if (videoSkinInfo.isUnlock)
            {
                SetUnlock();
                this.ViewBtn.gameObject.SetActive(false);
            }
            else
            {
                SetLock();
                this.ViewBtn.gameObject.SetActive(true);
            }
            this._curSkinID = videoSkinInfo.id;
        }
        else
        {
            this.RightArrow.gameObject.SetActive(true);
            this.LeftArrow.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Mirror of LeftArrEvent going forward; the last index is _skinIds.Count - 1, so with three
    /// skins the right arrow hides on reaching index 2.
    /// </summary>
    private void RightArrEvent()
    {
        if (this._curSkinIdx != this._skinIds.Count - 1)
        {
            _curSkinIdx++;
            VideoSkinInfo videoSkinInfo = this._skinDic[this._skinIds[this._curSkinIdx]];
            _curSkinName = videoSkinInfo.name;
            SetSkinSprite();
            this.LeftArrow.gameObject.SetActive(true);
            if (this._curSkinIdx == this._skinIds.Count - 1)
            {
                this.RightArrow.gameObject.SetActive(false);
            }
            if (videoSkinInfo.isUnlock)
            {
                SetUnlock();
                this.ViewBtn.gameObject.SetActive(false);
            }
            else
            {
                SetLock();
                this.ViewBtn.gameObject.SetActive(true);
            }
            this._curSkinID = videoSkinInfo.id;
        }
        else
        {
            this.LeftArrow.gameObject.SetActive(true);
            this.RightArrow.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Keeps a skin if the player does not own it, or owns it while BattleWinCount is still below
    /// its unlockNum: owned with 3 wins and unlockNum "5" is kept, with 5 wins it is dropped. ID
    /// and unlockNum must parse as integers, or int.Parse throws.
    /// </summary>
    public void AddValue(List<LimitSkinInfo> limitSkinInfos)
    {
        for (var i = 0; i < limitSkinInfos.Count; i++)
        {
            var hadGet = GameRank.GetSelfGoods(int.Parse(limitSkinInfos[i].ID),0) == 1 && 
                         GarvedexGameKernel.Get<LocalDataMgr>().BattleWinCount < int.Parse(limitSkinInfos[i].unlockNum);
            var notHad = GameRank.GetSelfGoods(int.Parse(limitSkinInfos[i].ID),0) == 0;
            if (notHad || hadGet)
            {
                VideoSkinInfo skinInfo = new VideoSkinInfo();
                skinInfo.id     = limitSkinInfos[i].ID;
                // Counts as unlocked only with a PlayerPrefs key under the skin id and a stored
                // video skin time above zero.
                skinInfo.isUnlock = (PlayerPrefs.HasKey(skinInfo.id) && GarvedexGameKernel.Get<LocalDataMgr>().GetVideoSkinTime(skinInfo.id) > 0);
                skinInfo.name = limitSkinInfos[i].picName;
                
                skinInfo.key = skinInfo.id;
                this._skinDic.Add(skinInfo.key, skinInfo);
                this._skinIds.Add(skinInfo.key);
                // The first kept skin becomes current; its index is Count - 1 right after adding,
                // which is 0.
                if (string.IsNullOrEmpty(this._curSkinID))
                {
                    this._curSkinID   = skinInfo.id;
                    this._curSkinName = skinInfo.name;
                    this._curSkinIdx  = this._skinIds.Count - 1;
                }
                
            }
        }

        // With no accepted skin, _curSkinID stays null: there is no skin to show or unlock.
        GarvedexGameKernel.Get<LocalDataMgr>().CheckVideoSkin();
        if (string.IsNullOrEmpty(this._curSkinID))
        {
            this.ViewBtn.gameObject.SetActive(false);
        }
        else
        {
            SetSkinSprite();
        }
        SetBtnState();
    }

    /// <summary>
    /// Browsing starts at index 0, so the left arrow is hidden and the right one appears only with
    /// at least two skins.
    /// </summary>
    private void SetBtnState()
    {
        this.RightArrow.gameObject.SetActive(this._skinDic.Count > 1);
        this.LeftArrow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Loads the picture from "Player/UI/" plus the skin name. An owned skin (goods value 1) is
    /// shown unlocked with no ad button; any other keeps its current lock state and shows the
    /// button.
    /// </summary>
    private void SetSkinSprite()
    {
        this.Skin_Img.sprite = ResManager.LoadRes<Sprite>(ResType.Sprite, "Player/UI/" + _curSkinName);
        if (GameRank.GetSelfGoods(int.Parse(_curSkinID), 0) == 1)
        {
            SetUnlock();
            this.ViewBtn.gameObject.SetActive(false);
        }
        else
        {
            this.ViewBtn.gameObject.SetActive(true);
        }
    }

    private void SetUnlock()
    {
        Lock_Img.gameObject.SetActive(false);
        Mask_Img.gameObject.SetActive(false);
    }

    private void SetLock()
    {
        Lock_Img.gameObject.SetActive(true);
        Mask_Img.gameObject.SetActive(true);
    }
}

/// <summary>
/// Per-skin entry built in AddValue; key and id hold the same skin id.
/// </summary>
public class VideoSkinInfo
{
    public string key   = null;
    public string id    = null;
    public string name  = null;
    public bool isUnlock;
}
