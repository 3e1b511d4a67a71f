/*
 * Switches scenes through coroutines on a persistent MonoBehaviour singleton. LoadLevel maps a
 * SceneType to an AppConst scene name, resets the scene-object counter, opens the loading view and
 * loads asynchronously, calling the callback once the load reports isDone. BackToMainView loads
 * the loader scene synchronously, unloads unused assets and reopens the cover view. ReloadLevel
 * reloads synchronously and then restarts SceneLoader itself. Progress reaches the loading view
 * only as AppFacade notifications, and CloseLoadingView zeroes it before closing the window.
 */
using System.Collections;
using BlackHole.Global;
using BlackHole.Loader;
using DalneNor.Base;
using welvabex;
using QFramework;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace BlackHole.Managers
{
    /// <summary>
    /// 场景切换管理器
    /// </summary>
    public class SceneChangeManager : MonoSingleton<SceneChangeManager>
    {
        #region 载入屏幕效果的变量
        //载入灰屏上显示的进度
        private float _targetProgress = 1f;
        //定值，载入速度
        private readonly float _loadingSpeed = 1f;
        #endregion

        //异步
        private AsyncOperation _async;
        private void Start()
        {
            // Renames the host object so it can be found in the hierarchy.
            gameObject.name = "[SceneChangeManager]";
        }

        /// <summary>
        /// 异步载入场景
        /// </summary>
        public void LoadLevelAsync(string sceneName, SceneLoadedCallBack callback = null)
        {
            // The counter is reset before the empty-name check, so even a rejected call clears it.
            Singleton<HDDZZ_DataManager>.Instance.SceneObjsScorCount = 0;

            // An empty name returns without showing the loading view and without invoking the
            // callback.
            if (string.IsNullOrEmpty(sceneName))
                return;

            ShowLoadingView();

            StartCoroutine(LoadScene(sceneName, callback));
        }

        public void LoadLevel(SceneType type, SceneLoadedCallBack callBack = null)
        {
            // An unlisted SceneType loads nothing, and its callback is never called.
            switch (type)
            {
                case SceneType.Single:
                    LoadSingleLevel(callBack);
                    break;
                case SceneType.Classic:
                    LoadClassicLevel(callBack);
                    break;
                case SceneType.Battle:
                    LoadBattleLevel(callBack);
                    break;
                default:
                    break;
            }
        }

        private void LoadSingleLevel(SceneLoadedCallBack callback = null)
        {
            LoadLevelAsync(AppConst.singleSceneName, callback);
        }

        private void LoadClassicLevel(SceneLoadedCallBack callback = null)
        {
            LoadLevelAsync(AppConst.classicSceneName, callback);
        }

        private void LoadBattleLevel(SceneLoadedCallBack callback = null)
        {
            LoadLevelAsync(AppConst.battleSceneName, callback);
        }

        public void BackToMainView(BackToMainCallBack callBack = null)
        {
            // The lambda runs inside the coroutine after the loader scene is in place, reopening
            // the cover window before the caller's callback.
            StartCoroutine(BackToMain(() =>
            {
                UIManager.Instance.OpenUIWindow<CoverNewView>();

                if (callBack != null)
                {
                    callBack();
                    // Stops every coroutine on this component, including any that callBack has
                    // just started here.
                    StopAllCoroutines();
                }
            }));

            // Runs as soon as the coroutine reaches its first yield, before the lambda above.
            LyAds.closeAllBannerAd();
        }

        public void ReloadLevel(SceneType type)
        {
            // Unlike LoadLevel, this takes no callback and does not reset the scene-object
            // counter; SceneLoader.StartLoad is called after the reload.
            switch (type)
            {
                case SceneType.Single:
                    StartCoroutine(ReloadLevelEnumerator(AppConst.singleSceneName, type));
                    break;
                case SceneType.Classic:
                    StartCoroutine(ReloadLevelEnumerator(AppConst.classicSceneName, type));
                    break;
                case SceneType.Battle:
                    StartCoroutine(ReloadLevelEnumerator(AppConst.battleSceneName, type));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 异步载入协程
        /// </summary>
        private IEnumerator LoadScene(string sceneName, SceneLoadedCallBack callback)
        {
            //开启异步载入
            _async = SceneManager.LoadSceneAsync(sceneName);
            //载入未完成时
            while (!_async.isDone)
            {
                // Checks isDone once at the end of every frame until the async load completes.
                yield return new WaitForEndOfFrame();
            }

            if (callback != null)
                callback();
        }

        /// <summary>
        /// 返回主菜单 App 重启
        /// </summary>
        /// <returns></returns>
        private IEnumerator BackToMain(BackToMainCallBack callBack)
        {
            SoundManager.Instance.StopAllSfx();

            // A synchronous LoadScene completes the switch on the following frame, so the yield
            // below comes first.
            SceneManager.LoadScene(AppConst.loaderSceneName);

            // Unloads assets left unreferenced by the scene being replaced.
            Resources.UnloadUnusedAssets();

            // Yielding a plain bool only waits one frame in a Unity coroutine; the comparison
            // result itself is not waited on.
            yield return string.Equals(AppConst.loaderSceneName, SceneManager.GetActiveScene().name);

            if (callBack == null) yield break;
            callBack();
        }

        private IEnumerator ReloadLevelEnumerator(string sceneName, SceneType type)
        {
            SoundManager.Instance.StopAllSfx();

            ShowLoadingView();
            // Leaves one frame after opening the loading view before the blocking scene load.
            yield return null;
            SceneManager.LoadScene(sceneName);
            // Waits one frame so the reloaded scene is active before SceneLoader starts.
            yield return string.Equals(sceneName, SceneManager.GetActiveScene().name);

            SceneLoader.Instance.StartLoad(type);
        }

        public void ShowLoadingView()
        {
            UIManager.Instance.OpenUIWindow<LoadingNewView>();
        }

        /// <summary>
        /// 改变加载进度
        /// </summary>
        /// <param name="progress"></param>
        public void ChangeLoadProgress(float progress)
        {
            // LoadingNewView receives the value through the AppFacade notification.
            GarvedexGameKernel.Get<AppFacade>().SendNotification(LoadingNewView.LOADING_PROGRESS, progress);
        }

        /// <summary>
        /// 关闭载入屏幕
        /// </summary>
        public void CloseLoadingView()
        {
            // Progress is sent as 0 before the window closes.
            ChangeLoadProgress(0);
            UIManager.Instance.CloseUIWindow<LoadingNewView>();
        }
    }
}
