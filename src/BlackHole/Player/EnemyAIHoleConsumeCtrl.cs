/*
 * Decides whether an AI hole may swallow what it touches. Hole colliders, tagged Player or
 * Enemy_AI, are children of their hole, so the hole's BlackHoleCtrl is taken from the parent.
 * Other colliders are scene objects and are read through ObjBase. In both cases the target passes
 * only if this hole's level is strictly higher, and CheckContainTarget then makes the final call.
 */
using BlackHole.SceneObject;
using UnityEngine;

namespace BlackHole.Player
{
    public class EnemyAIHoleConsumeCtrl : HoleConsumeCtrl
    {
        protected override bool CheckConsumable(Collider targetCollider)
        {
            if (targetCollider.tag == "Player" || targetCollider.tag == "Enemy_AI")
            {
                // Caches the last enemy controller and looks it up again only when a different
                // hole is touched.
                if (currentSceneEnemyCtrl == null || currentSceneEnemyCtrl.gameObject != targetCollider.transform.parent.gameObject)
                {
                    currentSceneEnemyCtrl = targetCollider.transform.parent.GetComponent<BlackHoleCtrl>();
                }
                currentSceneEnemyData = currentSceneEnemyCtrl.GetHoleLevelData();

                // Example: a level 4 hole can swallow a level "3" hole unless it is Invincible,
                // but not a level "4" hole. The level string must parse as an integer.
                if (currentSceneEnemyCtrl.BlackHoleState != BlackHoleState.Invincible &&
                    m_BlackHoleCtrl.HoleData.CurrentHoleLevel > int.Parse(currentSceneEnemyData.Level))
                {
                    return CheckContainTarget(targetCollider);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (currentSceneObjCtrl == null || currentSceneObjCtrl.gameObject != targetCollider.gameObject)
                {
                    currentSceneObjCtrl = targetCollider.GetComponent<ObjBase>();
                }
                // This object id is never consumable, whether or not the object is cached.
                if (currentSceneObjCtrl.GetObjectId() == "299991") return false;
                currentSceneObjData = currentSceneObjCtrl.GetObjectData();

                if (m_BlackHoleCtrl.HoleData.CurrentHoleLevel > currentSceneObjData.ConsumeLevel)
                {
                    return CheckContainTarget(targetCollider);
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
