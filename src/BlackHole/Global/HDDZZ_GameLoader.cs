/*
 * Boots the game from an object that survives scene loads. Awake sets the frame rate, vSync and
 * portrait orientation, then creates the GarvedexGameKernel. It then registers server-side
 * defaults through ServerDataInit, runs the skin unlock check and opens the cover and text
 * windows. Its Update passes the Android back key to GameController.OnGameExit.
 */
using UnityEngine;
using BlackHole.Managers;
using DalneNor.Base;
using DalneNor.Singleton;

namespace BlackHole.Global
{
    /// <summary>
    /// 游戏加载
    /// </summary>
    public class HDDZZ_GameLoader : MonoBehaviour
    {
        BlackHole.Managers.HDDZZ_DataManager dataMgr;
        BlackHole.Managers.SoundManager soundMgr;

        /// <summary>
        /// The order matters: the kernel must exist before ServerDataInit and InitGame call
        /// GarvedexGameKernel.Get.
        /// </summary>
        private void Awake()
        {
            /// 游戏对象不会被销毁
            DontDestroyOnLoad(gameObject);

            //设置刷新率
            Application.targetFrameRate = AppConst.appTargetFrame;
            // On most platforms Unity ignores targetFrameRate while vSyncCount is nonzero, so
            // vSync is switched off for the 60 target to take effect.
            QualitySettings.vSyncCount = 0;
            //设置为竖屏
            Screen.orientation = ScreenOrientation.Portrait;
            InitFramework();

            // Either way, GameController.Init is true after this block.
            if (!GameController.Init)
            {
                GameController.Init = true;
            }

            // Default user info and goods counts are registered before InitLoader runs the skin
            // unlock check.
            CSingleton<ServerDataInit>.Instance.InitServerData();
            InitLoader();
            Debug.Log(" quan ju  chu shi ");
            InitUI();
        }


        void Update()
        {
            if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
            {
                QFramework.Singleton<GameController>.Instance.OnGameExit();
            }
        }
        private void InitLoader()
        {
            InitGame();

            Debug.Log(" 初始化完成");
        }

        private void InitSDK()
        {
        }


        private void InitGame()
        {
            soundMgr = BlackHole.Managers.SoundManager.Instance;
            GarvedexGameKernel.Get<ServerDataMgr>().CheckSkinUnlockStatus();
        }

        private void InitUI()
        {
            UIManager.Instance.OpenUIWindow<CoverNewView>();
            UIManager.Instance.OpenUIWindow<ShowText>();
        }
        private void InitFramework()
        {
            GarvedexGameKernel.Create();
        }
        /// <summary>
        /// 应用程序退出调用
        /// </summary>
        void OnApplicationQuit()
        {
            // 停止协同程序
            StopAllCoroutines();
        }
    }
}
