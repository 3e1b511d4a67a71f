/*
 * Lets a hole swallow what its trigger collider overlaps, adding the score and checking for a
 * level-up. Each stay event runs CheckConsumable, which caches the touched object's controller and
 * data in fields that OnTriggerStay and SuckObject then read, so it must run first. A prop needs a
 * consume level below the hole's level. Another hole, found by tag through its parent, needs a
 * lower level and must not be invincible. In both cases the target's footprint must lie inside the
 * hole's bounds.
 */
using System;
using BlackHole.Managers;
using BlackHole.SceneObject;
using PathologicalGames;
using QFramework;
using UnityEngine;

namespace BlackHole.Player
{
	public class HoleConsumeCtrl : MonoBehaviour, IComponent
	{
		protected Props currentSceneObjData;
		protected PlayerHole currentSceneEnemyData;
		protected Collider holeCollider;
		protected ObjBase currentSceneObjCtrl;
		protected BlackHoleCtrl currentSceneEnemyCtrl;
		protected BlackHoleCtrl m_BlackHoleCtrl;

		private void Awake()
		{
			this.holeCollider = base.GetComponent<Collider>();
		}

		protected virtual void OnTriggerStay(Collider other)
		{
			// Until InitComponent sets the owner, it is looked up among the parents and that event
			// is skipped.
			if (this.m_BlackHoleCtrl == null)
			{
				this.m_BlackHoleCtrl = base.GetComponentInParent<BlackHoleCtrl>();
				return;
			}
			if (GameController.Instance.CurGameState != GameController.GameState.Playing)
			{
				return;
			}
			if (this.m_BlackHoleCtrl.BlackHoleState == BlackHoleState.Dead)
			{
				return;
			}
			if (other.tag == "Consumable")
			{
				if (this.CheckConsumable(other))
				{
					// SuckObject retags the prop, so later stay events no longer match Consumable
					// and it is scored only once.
					this.SuckObject(other.gameObject);
					this.m_BlackHoleCtrl.HoleData.AddScore(this.currentSceneObjData.Score);
					this.m_BlackHoleCtrl.HoleData.CheckLevelUp();
				}
			}
			else if ((other.tag == "Enemy_AI" || other.tag == "Player") && this.CheckConsumable(other))
			{
				// The name is set before Death so it is already stored when the victim records or
				// shows who ate it.
				this.currentSceneEnemyCtrl.SetAttackerName(this.m_BlackHoleCtrl.HoleData.PlayerName);
				this.currentSceneEnemyCtrl.Death();
				this.m_BlackHoleCtrl.AddKillCount(1);
				this.m_BlackHoleCtrl.HoleData.AddScore(this.currentSceneEnemyData.Score);
				this.m_BlackHoleCtrl.HoleData.CheckLevelUp();
			}
		}

		protected virtual bool CheckConsumable(Collider targetCollider)
		{
			if (targetCollider.tag == "Player" || targetCollider.tag == "Enemy_AI")
			{
				// The controller is fetched again only when the target's parent object differs
				// from the cached one.
				if (this.currentSceneEnemyCtrl == null || this.currentSceneEnemyCtrl.gameObject != targetCollider.transform.parent.gameObject)
				{
					this.currentSceneEnemyCtrl = targetCollider.transform.parent.GetComponent<BlackHoleCtrl>();
				}
				this.currentSceneEnemyData = this.currentSceneEnemyCtrl.GetHoleLevelData();
				// The level is stored as a string and parsed. For example, a level 4 hole may eat
				// one whose data level is "3" but not one at "4".
				return this.currentSceneEnemyCtrl.BlackHoleState != BlackHoleState.Invincible && this.m_BlackHoleCtrl.HoleData.CurrentHoleLevel > int.Parse(this.currentSceneEnemyData.Level) && this.CheckContainTarget(targetCollider);
			}
			if (this.currentSceneObjCtrl == null || this.currentSceneObjCtrl.gameObject != targetCollider.gameObject)
			{
				this.currentSceneObjCtrl = targetCollider.GetComponent<ObjBase>();
			}
			this.currentSceneObjData = this.currentSceneObjCtrl.GetObjectData();
			return this.m_BlackHoleCtrl.HoleData.CurrentHoleLevel > this.currentSceneObjData.ConsumeLevel && this.CheckContainTarget(targetCollider);
		}

		protected bool CheckContainTarget(Collider targetCollider)
		{
			// Both XZ corners of the target's bounds are tested at height zero, so the hole's
			// bounds must span y = 0. For example, hole bounds from -2 to 2 in x and z contain a
			// target from -1 to 1.5 but not one reaching 2.5.
			return this.holeCollider.bounds.Contains(new Vector3(targetCollider.bounds.min.x, 0f, targetCollider.bounds.min.z)) && this.holeCollider.bounds.Contains(new Vector3(targetCollider.bounds.max.x, 0f, targetCollider.bounds.max.z));
		}

		protected virtual void SuckObject(GameObject target)
		{
			this.currentSceneObjCtrl.AttractByHole(base.transform);
			target.tag = "Unconsumable";
			if (this.m_BlackHoleCtrl.BlackHoleType == BlackHoleType.Player_Local)
			{
				 MonoSingleton<SoundManager>.Instance.PlaySfx(
                    SoundManager.HDDZZ_AudioSourceType.SFX_Player, 
                    SoundManager.Clips.SfxConsume.ToString(), 
                    0, 
                    UnityEngine.Random.Range(0.5f, 1.5f));
			}
		}

		public void InitComponent(object owner)
		{
			this.m_BlackHoleCtrl = (BlackHoleCtrl)owner;
		}
	}
}
