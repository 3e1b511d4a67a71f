/*
 * A scene prop that registers itself as the battle's buff object in battle scenes and can be
 * turned into a buff. EvolveToBuff swaps its ID and Props data to the buff entry, shows an
 * indicator child, cancels any pending respawn and restores the prop at once. After that it no
 * longer respawns once swallowed.
 */
using UnityEngine;
using BlackHole.Managers;
using BlackHole.Battle;
using DalneNor.Base;
using BlackHole.Tools;

namespace BlackHole.SceneObject
{
    public class Obj_BattleModeBuff : ObjBase
    {
        /// <summary>
        /// Props ID that EvolveToBuff loads in place of the name-derived one.
        /// </summary>
        private static string buffObjectID = "299991";//The ID of the props that need to be eaten to trigger the buff
        private GameObject buffIndicator;
        private bool isBuff = false;

        protected override void Awake()
        {
            base.Awake();
            // The prop needs a direct child with this name; without one, reading gameObject
            // throws.
            buffIndicator = transform.Find("Arrow_Point_Anim").gameObject;
            buffIndicator.SetActive(false);
            if (GarvedexGameKernel.Get<LocalDataMgr>().CurLoadSceneType == SceneType.Battle)
                BattleRankData.BuffObj = this;
        }

        public override void DespawnObj()
        {
            base.DespawnObj();
            if (buffIndicator.activeInHierarchy)
                buffIndicator.SetActive(false);
        }

        protected override void TimedRespawn()
        {
            if (isBuff)
            {
                Debug.Log(gameObject.name + " became a buff. Won't respawn.");
            }
            else
            {
                base.TimedRespawn();
            }
        }

        /// <summary>
        /// Start the buff
        /// </summary>
        public void EvolveToBuff()
        { 
            objectID = buffObjectID;
            objectData = JsonTools.LoadJsonData<Props>(objectID);
            isBuff = true;
            buffIndicator.SetActive(true);
            // Cancels a pending timed respawn so the buff is not restored a second time.
            StopAllCoroutines();
            RespawnObj();
        }
    }
}
