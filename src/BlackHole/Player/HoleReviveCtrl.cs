/*
 * Brings a dead hole back after a delay. Revive starts a coroutine that waits reviveTime, shows
 * the visuals and collider again and resets the kill count. It then sets the hole Invincible,
 * which other holes' consume check refuses, and sets it Alive after invincibleTime.
 */
using System.Collections;
using DG.Tweening;
using QFramework;
using UnityEngine;

namespace BlackHole.Player
{
	public class HoleReviveCtrl : MonoBehaviour, IHoleReviveCtrl, IComponent
	{
		protected GameObject spinHolder;
		protected GameObject colliderScaleSyncHolder;
		protected Collider holeCollider;
		protected BlackHoleCtrl m_BlackHoleCtrl;
		protected float reviveTime = 3f;
		protected float invincibleTime = 3f;

		private void Awake()
		{
			this.spinHolder =  base.transform.Find("SpinHolder").gameObject;
			this.colliderScaleSyncHolder =  base.transform.Find("ColliderScaleSyncHolder").gameObject;
			this.holeCollider =  base.GetComponent<SphereCollider>();
		}

		protected virtual void SetDisplayActive(bool isActive)
		{
			this.spinHolder.SetActive(isActive);
			this.colliderScaleSyncHolder.SetActive(isActive);
			this.holeCollider.enabled = isActive;
		}

		public virtual void Revive()
		{
			base.StartCoroutine(this.ReviveCoroutine());
		}

		protected virtual IEnumerator ReviveCoroutine()
		{
			// With the default values, the hole reappears after 3 seconds and can be eaten again
			// after 6.
			yield return new WaitForSeconds(this.reviveTime);
			this.SetDisplayActive(true);
			this.m_BlackHoleCtrl.HoleData.ResetKillCount();
			this.m_BlackHoleCtrl.BlackHoleState = BlackHoleState.Invincible;
			yield return  new WaitForSeconds(this.invincibleTime);
			this.m_BlackHoleCtrl.BlackHoleState = BlackHoleState.Alive;
			yield break;
		}

		public virtual void InitComponent(object owner)
		{
			this.m_BlackHoleCtrl = (BlackHoleCtrl)owner;
			// Stopping coroutines here cancels any revive still pending from before
			// initialization.
			base.StopAllCoroutines();
		}
	}
}
