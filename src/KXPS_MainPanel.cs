/*
 * Runs the main menu: it shows the total star count, loads the promotion button icons, opens and
 * closes the four sub-panels and ends timed video skins that have run out. Unity calls Awake, then
 * OnEnable, then Start. Because isFirstLoad is still true in the first OnEnable, the expiry sweep
 * there is skipped and Start runs its own copy once before clearing the flag; each later OnEnable
 * then runs the sweep. Both sweeps reset the default scene or gun skin to 0 when the expired one
 * was in use, and save. ActNewScence then makes the shown scene match defaultScence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using welvabex;
using Rect = UnityEngine.Rect;
using WFramework;

public class KXPS_MainPanel : MonoBehaviour
{
    public GameObject setPanel;
    public GameObject rankPanel;
    public GameObject skinPanel;
    public GameObject levelPanel;
    public GameObject GamePage;
    public Button levelBtn, setBtn, rankBtn, skinBtn, BtnBack;
    public Text txtScore;

    public Button promoButton_1;
    public Button promoButton_2;
    private IPromoteAppData iPromoteAppData_1;
    private IPromoteAppData iPromoteAppData_2;
    /// <summary>
    /// Holds the raw score_all text for the empty check in OnEnable.
    /// </summary>
    string totalStars;
    /// <summary>
    /// 是否第一次开启游戏
    /// </summary>
    public bool isFirstLoad;
    void Awake()
    {
        // Set before the first OnEnable so that OnEnable leaves the first expiry sweep to Start.
        isFirstLoad = true;
    }
    private void OnEnable()
    {
        Debug.Log("MainPanel");
        GamePage.SetActive(false);

        print(" 服务器总星数:" + KXPS_DataManager.GetInstance().UserInfo.score_all);
        totalStars = KXPS_DataManager.GetInstance().UserInfo.score_all;
        // An empty score_all is shown as 0; any other text is shown as it is.
        if (totalStars == string.Empty)
        {
            txtScore.text = "总星数:" + 0;
        }
        else
        {
            txtScore.text = "总星数:" + KXPS_DataManager.GetInstance().UserInfo.score_all;
        }
      
        KXPS_GameCol.Instance.PaoTuiHou();
        CheckSDKButtonStatus();
        // OnEnable runs on each activation, so old listeners are removed first; without this, one
        // click would open the promotion and log the event once per past activation.
        promoButton_1.onClick.RemoveAllListeners();
        promoButton_1.onClick.AddListener(() => {
            Dictionary<string, string > dict=new Dictionary<string, string>();
            // The click uses the data fetched by the last CheckSDKButtonStatus and logs count_cpht
            // with success "1" or "0" from open(). It then fetches again so buttons and icons
            // refresh after each click.
            if (iPromoteAppData_1.open())
            {
                dict.Add("success", "1");
            }
            else
            {
                dict.Add("success", "0");
            }
            LyAnalytics.eventNum("count_cpht", dict);
            CheckSDKButtonStatus();
        });
        promoButton_2.onClick.RemoveAllListeners();
        promoButton_2.onClick.AddListener(() => {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            if (iPromoteAppData_2.open())
            {
                dict.Add("success", "1");
            }
            else
            {
                dict.Add("success", "0");
            }
            LyAnalytics.eventNum("count_cpht", dict);
            CheckSDKButtonStatus();
        });
        // On later activations the sweep runs here. Example: if scene slot 2 expired while
        // defaultScence is 2, the tagged scene goes back to the pool and scenceFile[0] is taken
        // out and named. defaultScence becomes 0 and is saved; ActNewScence below then finds the
        // names equal and does nothing.
        if (isFirstLoad==false)
        {
            // scenceFile is indexed by position up to the dictionary's count, so it needs at least
            // as many entries as ScenceSkinDic; the same holds for gunFile and GunSkinDic.
            for (int i = 0; i < KXPS_DataManager.GetInstance().GameData.ScenceSkinDic.Count; i++)
            {
                if (LimitTimeMgr.Instance.CheckVideoSkin(KXPS_GameData.scenceFile[i]) == true)
                {
                    LimitTimeMgr.Instance.SetVideoSkinDeadline(KXPS_GameData.scenceFile[i], string.Empty);
                    KXPS_DataManager.GetInstance().GameData.ScenceSkinDic[KXPS_GameData.scenceFile[i]] = false;
                    if (i == KXPS_DataManager.GetInstance().GameData.defaultScence)
                    {
                        GameObject scene = GameObject.FindGameObjectWithTag("scence");
                        KXPS_ObjectPool.GetInstance().RecycleGameBoj(scene);
                        GameObject newScence = KXPS_ObjectPool.GetInstance().GetObj(KXPS_GameData.scenceFile[0]);
                        newScence.name = KXPS_GameData.scenceFile[0];
                        print("切换场景");
                        KXPS_DataManager.GetInstance().GameData.defaultScence = 0;
                        KXPS_DataManager.GetInstance().SaveByJson();
                    }
                }
            }
            for (int i = 0; i < KXPS_DataManager.GetInstance().GameData.GunSkinDic.Count; i++)
            {
                if (LimitTimeMgr.Instance.CheckVideoSkin(KXPS_GameData.gunFile[i]) == true)
                {
                    LimitTimeMgr.Instance.SetVideoSkinDeadline(KXPS_GameData.gunFile[i], string.Empty);
                    KXPS_DataManager.GetInstance().GameData.GunSkinDic[KXPS_GameData.gunFile[i]] = false;
                    if (i == KXPS_DataManager.GetInstance().GameData.defaultGunSkin)
                    {
                        // The in-use gun is reset on the object named Player so it matches the
                        // defaultGunSkin of 0 that is saved next.
                        GameObject go = GameObject.Find("Player");
                        go.GetComponent<GunCol>().ChangeSkin(0);
                        KXPS_DataManager.GetInstance().GameData.defaultGunSkin = 0;
                        KXPS_DataManager.GetInstance().SaveByJson();
                    }
                }
            }
        }
        ActNewScence();
    }
    void ActNewScence()
    {
        // The shown scene is the object tagged scence; when none exists, nothing changes.
        GameObject scene = GameObject.FindGameObjectWithTag("scence");

        if (scene!=null)
        {
            if (scene.name== KXPS_GameData.scenceFile[KXPS_DataManager.GetInstance().GameData.defaultScence])
            {
                print("回到主界面 切换失败，正在使用此场景");
            }
            else
            {
                // The old scene returns to the pool before the default is taken out. Renaming it
                // to its file name is what the name comparison above relies on in the next call.
                KXPS_ObjectPool.GetInstance().RecycleGameBoj(scene);
              GameObject newScence = KXPS_ObjectPool.GetInstance().GetObj(KXPS_GameData.scenceFile[KXPS_DataManager.GetInstance().GameData.defaultScence]);
              
                newScence.name = KXPS_GameData.scenceFile[KXPS_DataManager.GetInstance().GameData.defaultScence];
                print("回到主界面 切换场景");
            }
        }
    }
    void Start()
    {
        // Volumes start from saved data; KXPS_SetPanel changes them live while it is open.
        MonoSingleton<KXPS_MusicMgr>.Instance.PlayBg(KXPS_MusicType.BgMusic.bgMusic, true);
        MonoSingleton<KXPS_MusicMgr>.Instance.BgVolume = KXPS_DataManager.GetInstance().GameData.musicVolume;
        MonoSingleton<KXPS_MusicMgr>.Instance.EffectVolmue = KXPS_DataManager.GetInstance().GameData.sfxVolume;
        // Start runs once per component, so these listeners are added only once, unlike the
        // OnEnable ones.
        levelBtn.onClick.AddListener(levelPanel.GetComponent<KXPS_LevelPanel>().OpenLevelPanel);
        setBtn.onClick.AddListener(setPanel.GetComponent<KXPS_SetPanel>().OpenSetPanel);
        rankBtn.onClick.AddListener(rankPanel.GetComponent<KXPS_RankPanel>().OpenRankPanel);
        skinBtn.onClick.AddListener(skinPanel.GetComponent<KXPS_SkinPanel>().OpenSkinPanel);

        // BtnBack is hidden when MainSceneGameLoder.data is "0". Otherwise it is shown and wired
        // to BtnBackClick, which closes all banner ads and loads MainScene through ClearData.
        if (MainSceneGameLoder.data == "0")
        {
            BtnBack.gameObject.SetActive(false);
        }
        else
        {
            BtnBack.gameObject.SetActive(true);
            BtnBack.onClick.AddListener( BtnBackClick);
        }
      
        if (isFirstLoad==true)
        {
            isFirstLoad = false;
            // OnEnable has already shown the saved scene: an expired scene in use is reset to
            // scene 0 and swapped at once by ActNewScence.
            for (int i = 0; i < KXPS_DataManager.GetInstance().GameData.ScenceSkinDic.Count; i++)
            {
                if (LimitTimeMgr.Instance.CheckVideoSkin(KXPS_GameData.scenceFile[i]) == true)
                {
                    LimitTimeMgr.Instance.SetVideoSkinDeadline(KXPS_GameData.scenceFile[i], string.Empty);
                    KXPS_DataManager.GetInstance().GameData.ScenceSkinDic[KXPS_GameData.scenceFile[i]] = false;
                    if (i == KXPS_DataManager.GetInstance().GameData.defaultScence)
                    {
                        print("切换场景");
                        KXPS_DataManager.GetInstance().GameData.defaultScence = 0;
                        KXPS_DataManager.GetInstance().SaveByJson();
                        ActNewScence();
                    }
                }
            }

            for (int i = 0; i < KXPS_DataManager.GetInstance().GameData.GunSkinDic.Count; i++)
            {
                if (LimitTimeMgr.Instance.CheckVideoSkin(KXPS_GameData.gunFile[i]) == true)
                {
                    LimitTimeMgr.Instance.SetVideoSkinDeadline(KXPS_GameData.gunFile[i], string.Empty);
                    KXPS_DataManager.GetInstance().GameData.GunSkinDic[KXPS_GameData.gunFile[i]] = false;
                    if (i == KXPS_DataManager.GetInstance().GameData.defaultGunSkin)
                    {

                        GameObject go = GameObject.Find("Player");
                        go.GetComponent<GunCol>().ChangeSkin(0);

                        KXPS_DataManager.GetInstance().GameData.defaultGunSkin = 0;
                        KXPS_DataManager.GetInstance().SaveByJson();
                    }
                }
            }
        }
        OnlyShowMainPanel();
    }
    void BtnBackClick()
    {
        welvabex.LyAds.closeAllBannerAd();
        ClearData.LoadClearScene("MainScene");
    }
    /// <summary>
    /// 显示主页面
    /// </summary>
    public void OnlyShowMainPanel()
    {
        // Called at the end of Start so the menu opens with no sub-panel showing.
        levelPanel.GetComponent<KXPS_LevelPanel>().CloseLevelPanel();
        setPanel.GetComponent<KXPS_SetPanel>().CloseSetPanel();
        rankPanel.GetComponent<KXPS_RankPanel>().CloseRankPanel();
        skinPanel.GetComponent<KXPS_SkinPanel>().CloseSkinPanel();
    }
    private void CheckSDKButtonStatus()
    {
        // Promotion data for slots "1" and "2" is fetched again on each call. A slot that returns
        // null has its button hidden, so its click handler cannot run with a null field.
        iPromoteAppData_1 = LyGames.fetchPromoteAppData("1");
        iPromoteAppData_2 = LyGames.fetchPromoteAppData("2");
        Debug.Log("PromoIcon Path: ");
        if (iPromoteAppData_1 != null)
        {
            promoButton_1.gameObject.SetActive(true);
            String path = iPromoteAppData_1.getIconPath();
            StartCoroutine(CheckSDKButtonCoroutine(promoButton_1, path));
        }
        else
        {
            Debug.Log("Can't get PromoIconPath. Won't enable corresponding button.");
            promoButton_1.gameObject.SetActive(false);
        }
        if (iPromoteAppData_2 != null)
        {
            promoButton_2.gameObject.SetActive(true);
            String path = iPromoteAppData_2.getIconPath();
            StartCoroutine(CheckSDKButtonCoroutine(promoButton_2, path));
        }
        else
        {
            Debug.Log("Can't get PromoIconPath. Won't enable corresponding button.");
            promoButton_2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Downloads the icon at url with WWW and waits frame by frame until it is done.
    /// </summary>
    IEnumerator CheckSDKButtonCoroutine(Button button, string url)
    {
        // start downloading file to obtain file info
        WWW targetFile = new WWW(url);

        // wait until download is finished 
        yield return new WaitUntil(() => targetFile.isDone);

        // build sprite from given file
        Texture2D iconTexture = targetFile.texture;
        // The sprite covers the whole texture with its pivot at the centre. SetNativeSize below
        // then sizes the button image to the texture's pixel size.
        Sprite iconSprite = Sprite.Create(iconTexture, new Rect(0f, 0f, iconTexture.width, iconTexture.height), new Vector2(0.5f, 0.5f));
        // Disposed only after the texture has been read from it.
        targetFile.Dispose();
        Image iconImage = button.GetComponent<Image>();
        iconImage.sprite = iconSprite;
        iconImage.SetNativeSize();

        // enable button if not already enabled
        if (!button.gameObject.activeInHierarchy)
        {
            button.gameObject.SetActive(true);
            Debug.Log(button.name + " enabled.");
        }
    }
}
