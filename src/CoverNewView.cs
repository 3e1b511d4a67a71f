/*
 * Runs the main menu. Mode buttons start a classic, single or battle game, other buttons open the
 * rank, skin, help, settings, limited-time and feedback windows, and SDK-driven buttons promote
 * other apps and share video. OnInit caches the widgets and wires the agreement and feedback
 * buttons once. OnOpen plays the menu music, adds the remaining listeners and refreshes the promo
 * and share buttons, and OnClose removes the listeners that OnOpen added. Promo and share icons
 * load through a coroutine that shows the button only when the load succeeds. Starting a game
 * either goes straight in or first opens VideoBuffView, depending on whether two ads are ready.
 */
using BlackHole.Managers;
using DalneNor.Base;
using QFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using welvabex;
using Rect = UnityEngine.Rect;

public class CoverNewView : UIWindowBase
{
    public Button classical_Button;
    public Button oneself_Button;
    public Button survive_Button;
    public Button Rank_Button;
    public Button Skin_Button;
    public Button Help_Button;
    public Button Setting_Button;
    
    public Button LimitTime_Button;
    public Button BtnBack;
    Button BtnProtocol;
    Button BtnPrivacy;
    Button BtnFeedBack;
    bool isBtn1 = false;
    public Button videoShare_Button;

    /// <summary>
    /// One entry per promo slot, pairing its button with the SDK data fetched for that slot; OnInit
    /// creates two slots.
    /// </summary>
    private PromoButtonData[] promoButtonData;

    public override void OnInit()
    {

        classical_Button = transform.Find("GameLayout/classical_Button").GetComponent<Button>();
        oneself_Button = transform.Find("GameLayout/oneself_Button").GetComponent<Button>();
        survive_Button = transform.Find("GameLayout/survive_Button").GetComponent<Button>();

        Rank_Button = transform.Find("ButtonLayout/Rank_Button").GetComponent<Button>();
        Skin_Button = transform.Find("ButtonLayout/Skin_Button").GetComponent<Button>();
        Help_Button = transform.Find("ButtonLayout/Help_Button").GetComponent<Button>();
        Setting_Button = transform.Find("ButtonLayout/Setting_Button").GetComponent<Button>();

        LimitTime_Button = transform.Find("LimitTimeBtn").GetComponent<Button>();
        
        BtnProtocol = transform.Find("BtnProtocol").GetComponent<Button>();
        BtnPrivacy = transform.Find("BtnPrivacy").GetComponent<Button>();
        BtnFeedBack = transform.Find("BtnfeedBack").GetComponent<Button>();
        // These three listeners are added here rather than in OnOpen, so they stay attached across
        // every open and close.
        BtnProtocol.onClick.AddListener(__OpenUserProtocol);
        BtnPrivacy.onClick.AddListener(__OpenPrivacyPolicy);
        BtnFeedBack.onClick.AddListener(() =>
        {
            UIManager.Instance.OpenUIWindow<FeedBackPanel>();
        });

        promoButtonData = new PromoButtonData[2];
        for (int i = 0; i < promoButtonData.Length; i++) {
            promoButtonData[i] = new PromoButtonData();
        }
        promoButtonData[0].promoBtn = transform.Find("PromoBtn1").GetComponent<Button>();
        promoButtonData[1].promoBtn = transform.Find("PromoBtn2").GetComponent<Button>();
        videoShare_Button = transform.Find("VideoShareBtn").GetComponent<Button>();

        // When the SDK says the agreement buttons should not show, the feedback, privacy and
        // protocol buttons are all hidden.
        if (!LyGames.isShowUserAgreementBtn())
        {
            BtnFeedBack.gameObject.SetActive(false);
            BtnPrivacy.gameObject.SetActive(false);
            BtnProtocol.gameObject.SetActive(false);

        }
    }

    private void ReturnMainGameScene()
    {
        // Frees unused assets before loading MainScene by name.
        Resources.UnloadUnusedAssets();
        SceneManager.LoadScene("MainScene");
    }

    public override void OnOpen()
    {
        MonoSingleton<SoundManager>.Instance.PlaySfx(SoundManager.HDDZZ_AudioSourceType.BgMusic, SoundManager.Clips.MusicMenu.ToString(), true);
        classical_Button.onClick.AddListener(ClassicalBtnEvent);
        oneself_Button.onClick.AddListener(OneselfBtnEvent);
        survive_Button.onClick.AddListener(SurviveBtnEvent);
        Rank_Button.onClick.AddListener(RankBtnEvent);
        Skin_Button.onClick.AddListener(SkinBtnEvent);
        Help_Button.onClick.AddListener(HelpBtnEvent);
        Setting_Button.onClick.AddListener(SettingBtnEvent);
        LimitTime_Button.onClick.AddListener(LimitTimeBtnEvent);
        // The back button shows only when MainSceneGameLoder.data is anything other than "0".
        if (MainSceneGameLoder.data == "0")
        {
            BtnBack.gameObject.SetActive(false);
        }
        else
        {
            BtnBack.gameObject.SetActive(true);
            // OnClose removes this listener, so each open has one click handler.
            BtnBack.onClick.AddListener(BtnBackClick);
        }
        
        for (int i = 0; i < promoButtonData.Length; i++)
        {
            // Copies the loop index so each lambda captures its own slot; capturing i directly
            // would give every handler the final value 2.
            int dataIndex = i;
            promoButtonData[i].promoBtn.onClick.AddListener(() =>
            {
                Dictionary<string,string> param = new Dictionary<string, string>();
                // Opens the promoted app and logs whether that worked. It then fetches the slot's
                // data again, which hides the button if the SDK no longer returns an entry.
                if (promoButtonData[dataIndex].promoteAppData.open())
                {
                    param.Add("success", "1");
                }
                else
                {
                    param.Add("success", "0");
                }
                welvabex.LyAnalytics.eventNum("count_cpht",param);
                CheckSDKButtonStatus(dataIndex);
            });
        }
        videoShare_Button.onClick.AddListener(() =>
        {
            Dictionary<string,string> param = new Dictionary<string, string>();
            // Logs success as "1" or "0"; on failure a toast tells the user the feature is not
            // supported.
            if (LyGames.openWhShare())
            {
                param.Add("success", "1");
            }
            else
            {
                param.Add("success", "0");
                LyGames.showToast("此功能暂不支持");
            }
            welvabex.LyAnalytics.eventNum("count_whfx",param);
        });

        // Refreshes both slots when the menu opens. Each call also refreshes the share button.
        for (int i = 0; i < promoButtonData.Length; i++) {
            CheckSDKButtonStatus(i);
        }
        // The limited-time button shows only when its ad is ready as the menu opens.
        LimitTime_Button.gameObject.SetActive(LyAds.isAdReady("home_mfpi"));
        GarvedexGameKernel.Get<LocalDataMgr>().CheckVideoSkin();
    }

    private void BtnBackClick()
    {
        ClearData.LoadClearScene("MainScene");
    }

    public override void OnClose()
    {
        classical_Button.onClick.RemoveAllListeners();
        oneself_Button.onClick.RemoveAllListeners();
        survive_Button.onClick.RemoveAllListeners();

        Rank_Button.onClick.RemoveAllListeners();
        Skin_Button.onClick.RemoveAllListeners();
        Help_Button.onClick.RemoveAllListeners();
        Setting_Button.onClick.RemoveAllListeners();
        LimitTime_Button.onClick.RemoveAllListeners();
        BtnBack.onClick.RemoveAllListeners();

        for (int i = 0; i < promoButtonData.Length; i++)
        {
            promoButtonData[i].promoBtn.onClick.RemoveAllListeners();
        }
        videoShare_Button.onClick.RemoveAllListeners();
    }
   
    
    /// <summary>
    /// 检查SDK接口的可用状态
    /// </summary>
    private void CheckSDKButtonStatus(int btnIndex)
    {
        // Slot indices start at 0 but the SDK ids start at 1, so slot 0 asks for "1" and slot 1
        // asks for "2".
        promoButtonData[btnIndex].promoteAppData = LyGames.fetchPromoteAppData((btnIndex +1).ToString());
        string sharePath = LyGames.getWhShareIconPath();
        // An empty share icon path hides the share button; otherwise its icon is loaded by
        // coroutine. This runs on every call, so the share icon is loaded once for each slot
        // refreshed.
        if (!string.IsNullOrEmpty(sharePath))
        {
            StartCoroutine(CheckSDKButtonCoroutine(videoShare_Button, sharePath));
        }
        else
        {
            videoShare_Button.gameObject.SetActive(false);
        }
        
        // With no data for the slot the button is hidden; otherwise its icon path is loaded and
        // the button appears once that load succeeds.
        if (promoButtonData[btnIndex].promoteAppData != null)
        {
            string jumpPath = promoButtonData[btnIndex].promoteAppData.getIconPath();
            StartCoroutine(CheckSDKButtonCoroutine(promoButtonData[btnIndex].promoBtn, jumpPath));
        }
        else
        {
            promoButtonData[btnIndex].promoBtn.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 加载按钮图标并显示按钮
    /// </summary>
    private IEnumerator CheckSDKButtonCoroutine(Button button, string url)
    {
        // Loads the icon from a local path or URL. The button only appears after the load finishes
        // and its sprite is set; a failed load hides it.
        WWW targetFile = new WWW(url);
        yield return new WaitUntil(() =>
        {
            return targetFile.isDone;
        });
        // A load error disposes the request and hides the button without changing its image.
        if (!string.IsNullOrEmpty(targetFile.error))
        {
            targetFile.Dispose();
            button.gameObject.SetActive(false);
            yield break;
        }
        Texture2D iconTexture = targetFile.texture;
        // The sprite covers the whole texture and has a centred pivot, e.g. a 128x128 icon gives
        // Rect(0,0,128,128) and pivot (0.5,0.5).
        Sprite iconSprite = Sprite.Create(iconTexture, new Rect(0, 0, iconTexture.width, iconTexture.height),
                                          new Vector2(0.5f, 0.5f));
        targetFile.Dispose();

        Image iconImage = button.GetComponent<Image>();
        iconImage.sprite = iconSprite;
        // SetNativeSize resizes the Image to the sprite's pixel size, so the button takes on the
        // icon's dimensions.
        iconImage.SetNativeSize();
        if (!button.gameObject.activeInHierarchy)
        {
            button.gameObject.SetActive(true);
        }
    }

    private void __OpenUserProtocol()
    {
        LyGames.openUserAgreement();
    }

    private void __OpenPrivacyPolicy()
    {
        LyGames.openPrivacyPolicy();
    }

    void LimitTimeBtnEvent()
    {
        UIManager.Instance.OpenUIWindow<LimitTimeView>();
    }

    void ClassicalBtnEvent()
    {
        StartGame(SceneType.Classic);
    }
    void OneselfBtnEvent()
    {
        StartGame(SceneType.Single);
    }
    void SurviveBtnEvent()
    {
        StartGame(SceneType.Battle);
    }
    private void StartGame(SceneType type)
    {
        // VideoBuffView opens only when both the start_hd_speed and start_hd_size ads are ready,
        // and Init passes it the chosen mode. If either ad is not ready, the game starts at once.
        if (!LyAds.isAdReady("start_hd_speed") || !LyAds.isAdReady("start_hd_size"))
        {
            SwitchStart(type);
        }
        else
        {
            VideoBuffView view = UIManager.Instance.OpenUIWindow<VideoBuffView>();
            view.Init(type);
        }
    }
    /// <summary>
    /// 开始游戏
    /// </summary>
    private void SwitchStart(SceneType type)
    {
        // Each case starts the game first and then opens a banner ad. The mode-count and banner
        // events are logged together and only when the banner reports success, so the mode count
        // depends on the banner result.
        switch (type)
        {
            case SceneType.Single:
                Singleton<GameController>.Instance.OnStartGame(SceneType.Single);
                OpenAdResultCallback singleBannerCallback = delegate (bool isSuccess)
                {
                    if (isSuccess)
                    {
                        welvabex.LyAnalytics.eventNum("person_mode_count");
                        welvabex.LyAnalytics.eventNum("ad_person_baner");
                    }

                };
                welvabex.LyAds.openAd("banner", singleBannerCallback);
                break;
            case SceneType.Classic:
                Singleton<GameController>.Instance.OnStartGame(SceneType.Classic);
                OpenAdResultCallback classicBannerCallback = delegate (bool isSuccess)
                {
                    if (isSuccess)
                    {
                        welvabex.LyAnalytics.eventNum("classic_mode_count");
                        welvabex.LyAnalytics.eventNum("ad_classic_baner");
                    }

                };
                welvabex.LyAds.openAd("banner", classicBannerCallback);
                break;
            case SceneType.Battle:
                Singleton<GameController>.Instance.OnStartGame(SceneType.Battle);
                OpenAdResultCallback battleBannerCallback = delegate (bool isSuccess)
                {
                    if (isSuccess)
                    {
                        welvabex.LyAnalytics.eventNum("seek_mode_count");
                        welvabex.LyAnalytics.eventNum("ad_seek_baner");
                    }

                };
                welvabex.LyAds.openAd("banner", battleBannerCallback);
                break;
        }
    }

    void RankBtnEvent()
    {
        UIManager.Instance.OpenUIWindow<ListNewView>();
    }
    void SkinBtnEvent()
    {
        UIManager.Instance.OpenUIWindow<SkinNewView>();
    }
    void HelpBtnEvent()
    {
        UIManager.Instance.OpenUIWindow<HelpNewView>();
    }
    void SettingBtnEvent()
    {
        UIManager.Instance.OpenUIWindow<SetNewView>();
    }
}
/// <summary>
/// Pairs a promo button with its SDK data. promoteAppData is checked for null before use, since the
/// SDK may return nothing for a slot.
/// </summary>
public class PromoButtonData
{
    public Button promoBtn;
    public IPromoteAppData promoteAppData;
}
