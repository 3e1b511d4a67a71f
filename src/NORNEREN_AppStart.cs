/*
 * Runs once at startup: it seeds the volume prefs, sets a 60 fps target and turns off multi-touch.
 * When isOpenSkd is set and the LyGames signature check passes, it registers the awaken and splash
 * ads, gives GameRank a random guest profile and default goods counts, and requests weekly rank
 * info for three rank names. It then initialises the UI manager and GameControl. With isOpenSkd
 * off it only initialises the UI and shows the background panel. Every path, including a failed
 * signature check, ends by loading StartScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using welvabex;

/// <summary>
/// 游戏初始化启动类
/// </summary>
public class NORNEREN_AppStart : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key for a float volume that Start sets to 1 only when the key is absent.
    /// </summary>
    public static readonly string YY = "YY";
    public static readonly string YX = "YX";
    public static readonly string norneren = "norneren";
    public static readonly string norneren_lxty = "norneren_lxty";
    public static readonly string norneren_gdqq = "norneren_gdqq";
    /// <summary>
    /// Static, so it only has an effect if it is set before Start runs; when false, no LyGames,
    /// LyAds or GameRank call is made.
    /// </summary>
    public static bool isOpenSkd = true; //是否联入sdk ,true联入， false 不联入 
    /// <summary>
    /// Read only by CreateDebugLog, which instantiates the Reporter prefab only when this is true.
    /// </summary>
    private bool m_enableLog = true;
    /// <summary>
    /// Built in Start with random digits in the name and head fields, then handed to GameRank as
    /// the default for the norneren rank name.
    /// </summary>
    private UserInfo m_defauteUserInfo;
    /// <summary>
    /// Set to true only when the matching updateRankInfo callback reports retcode 0; nothing in
    /// this class resets it.
    /// </summary>
    private bool m_norneren_lxtyRank = false; //联系同一rankName是否上传成功
    private bool m_norneren_gdqqRank = false; //光点曲签rankName是否想传成功

    void Start()
    {
        // Writing only on a missing key keeps a volume the player changed across launches; a fresh
        // install gets 1 for both keys.
        if (!PlayerPrefs.HasKey(YY))
        {
            PlayerPrefs.SetFloat(YY, 1); //音乐音量
        }

        if (!PlayerPrefs.HasKey(YX))
        {
            PlayerPrefs.SetFloat(YX, 1); //音效
        }

        Debug.Log("isOpenSkd:"+isOpenSkd);
        Application.targetFrameRate = 60;
        Input.multiTouchEnabled = false;
        if (isOpenSkd)
        {
            // When this check fails, the code logs an error and skips every SDK call and both
            // manager Init calls, but StartScene is still loaded below.
            bool isCheckSignature = LyGames.checkSignature();
            if (isCheckSignature)
            {
                //初始化成功后调用  lygames的函数接口
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
                /**
             * 注册唤起监听回调接口 （弹出广告界面，游戏进入后台，然后重新唤回，根据包名加载相应的游戏）
             * Register awaken listener interface
             */
                LyGames.setOnAwakenListener(() => { LyAds.openAd("awaken", isSuccess => { if (isSuccess) { LyAnalytics.eventNum("count_awaken"); } }); });
                /**
                 * 开屏广告位 CP传入游戏启动的数据  开屏显示一样，会切换包名logo换成游戏图标 应用名称以及图
                 */
                LyAds.openAd("splash", isSuccess => { if (isSuccess) { LyAnalytics.eventNum("game_start"); } });

                /**
                 * 设置用户默认信息 
                 */
                m_defauteUserInfo = new UserInfo
                {
                    userName = "游客" + Random.Range(1000, 10000),      // 游戏对应角色的名称
                    headImgUrl = Random.Range(1000, 10000).ToString(),  //游戏对应角色的头像url（请用工具将头像图片处理为倒圆角，否则头像会出现矩阵边框）
                }; 
                GameRank.setDefaultUserInfo(NORNEREN_AppStart.norneren, m_defauteUserInfo);    // 用户默认信息, 必须传入用户默认信息
                // Each call pairs an id with a default count for the norneren rank name.
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 1001, 50);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 2000, 1);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 2001, 0);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 2002, 0);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 2003, 0);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 2004, 0);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 2005, 0);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 789, 2000);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 3000, 1);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 3001, 0);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 3002, 0);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 3003, 0);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 3004, 0);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 3005, 0);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 3006, 0);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 3007, 0);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 456, 3000);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 6000, 0);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 4567, 0);
                GameRank.setDefaultGoodsNum(NORNEREN_AppStart.norneren, 7890, 0);

                // The result for norneren is ignored: every retcode, including 0, leaves all state
                // unchanged.
                GameRank.updateRankInfo(NORNEREN_AppStart.norneren, "week", retcode =>
                {
                    switch (retcode)
                    {
                        case 0: break;
                        case 1: break;
                        case -1: break;
                        default: break;
                    }
                });
                // Only retcode 0 sets the lxty flag; 1, -1 and any other value leave it false.
                GameRank.updateRankInfo(NORNEREN_AppStart.norneren_lxty, "week", retcode =>
                {
                    switch (retcode)
                    {
                        case 0: m_norneren_lxtyRank = true; break;
                        case 1: break;
                        case -1: break;
                        default: break;
                    }
                });
                GameRank.updateRankInfo(NORNEREN_AppStart.norneren_gdqq, "week", retcode =>
                {
                    switch (retcode)
                    {
                        case 0: m_norneren_gdqqRank = true; break;
                        case 1: break;
                        case -1: break;
                        default: break;
                    }
                });

                // The managers are initialised only after the rank calls have been issued, and in
                // this branch only.
                NORNEREN_UIManager.GetInstance.Init();
                GameControl.GetInstance.Init();
                Debug.Log("初始化成功");
            }
            else
            {
                Debug.LogError("初始化失败");
            }
        }
        else
        {
            // Without the SDK, GameControl is not initialised here; only the UI manager is set up
            // and BackgroundPanel is shown with false as its second argument.
            NORNEREN_UIManager.GetInstance.Init();
            NORNEREN_UIManager.GetInstance.ShowUI(UINameEnum.BackgroundPanel, false);
            Debug.Log("初始化成功");
        }
        
        // Loaded on every path, so the first scene always follows this start-up code, whatever the
        // signature check returned.
        SceneManager.LoadScene("StartScene");

    }

    /// <summary>
    /// Loads the Reporter prefab from Resources and marks the instance DontDestroyOnLoad, so it
    /// survives the StartScene load and later scene changes.
    /// </summary>
    private void CreateDebugLog()
    {
        if (m_enableLog)
        {
            GameObject debugObj = Object.Instantiate(Resources.Load<GameObject>("NORNEREN/Prefabs/AppStart/Reporter"));
            Object.DontDestroyOnLoad(debugObj);
        }
    }
}
