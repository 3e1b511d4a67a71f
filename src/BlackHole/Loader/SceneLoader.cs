using BlackHole.Battle;
using BlackHole.Global;
using BlackHole.Managers;
using UnityEngine;

namespace BlackHole.Loader
{
    /// <summary>
    /// Sits in each game scene. Once the scene has loaded it closes the loading view and switches on the
    /// round's controller (SingleCtrl, ClassicCtrl or the battle manager), which starts the round.
    /// </summary>
    public class SceneLoader : MonoSingleton<SceneLoader>
    {
        public GameObject modeCtrl;

        public BattleMgr m_battleMgr;

        public void StartLoad(SceneType type)
        {
            SceneChangeManager.Instance.ChangeLoadProgress(1f);
            SceneChangeManager.Instance.CloseLoadingView();
            modeCtrl.SetActive(true);
        }

        /// <summary>The see-through material of props that hide the player.</summary>
        public Material GetTransMat()
        {
            return Resources.Load<Material>(AppConst.materialLoadPath + "TransMat");
        }
    }
}
