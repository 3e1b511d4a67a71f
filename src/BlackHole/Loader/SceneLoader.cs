using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BlackHole.Battle;
using BlackHole.Global;
using BlackHole.Managers;
using BlackHole.Player;
using BlackHole.SceneObject;
using UnityEngine;

namespace BlackHole.Loader
{
    /// <summary>
    /// Sits in each game scene. Once the scene has loaded it closes the loading view and switches on the
    /// round's controller (SingleCtrl, ClassicCtrl or the battle manager), which spawns the holes; the AI
    /// holes then get the props and holes that their tasks choose from.
    /// </summary>
    public class SceneLoader : MonoSingleton<SceneLoader>
    {
        public GameObject modeCtrl;

        public BattleMgr m_battleMgr;

        public void StartLoad(SceneType type)
        {
            StartCoroutine(Load());
        }

        private IEnumerator Load()
        {
            SceneChangeManager.Instance.ChangeLoadProgress(0.5f);
            yield return null;
            m_battleMgr = modeCtrl.GetComponent<BattleMgr>();
            modeCtrl.SetActive(true);

            List<Transform> props = FindObjectsOfType<ObjBase>().Select(o => o.transform).ToList();
            List<BlackHoleCtrl> holes = FindObjectsOfType<BlackHoleCtrl>().ToList();
            foreach (EnemyAIHoleCtrl ai in FindObjectsOfType<EnemyAIHoleCtrl>())
            {
                ai.sharedObjBases = props;
                ai.sharedBlackHoles = holes;
            }
            SceneChangeManager.Instance.ChangeLoadProgress(1f);
            yield return null;
            SceneChangeManager.Instance.CloseLoadingView();
        }

        /// <summary>The see-through material of props that hide the player.</summary>
        public Material GetTransMat()
        {
            return Resources.Load<Material>(AppConst.materialLoadPath + "TransMat");
        }
    }
}
