/*
 * Handles a hole's death by hiding its spinning visuals and collider-sync child and disabling its
 * collider. Outside Battle scenes the owner revives right away. In Battle, only a hole whose
 * SizeScaler is tagged Player gets further handling, so an AI hole stays hidden.
 */
using BlackHole.Loader;
using BlackHole.Managers;
using BlackHole.UI.Core;
using BlackHole.UI.Views;
using DalneNor.Base;
using welvabex;
using QFramework;
using UnityEngine;

namespace BlackHole.Player
{
	public class HoleDeathCtrl : MonoBehaviour, IHoleDeathCtrl, IComponent
	{
		protected GameObject spinHolder;
		protected GameObject colliderScaleSyncHolder;
		protected Collider holeCollider;
		protected BlackHoleCtrl m_BlackHoleCtrl;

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

		public virtual void HoleDeath()
		{
			this.SetDisplayActive(false);
			if ( GarvedexGameKernel.Get<LocalDataMgr>().CurLoadSceneType != SceneType.Battle)
			{
				this.m_BlackHoleCtrl.Revive();
				return;
			}
			if (base.transform.tag == "Player")
			{
				// If a revive is still allowed and the revive_hd ad is ready, the video revive
				// window opens. Otherwise the battle manager is told that the player died.
				if (this.m_BlackHoleCtrl.isCanRivive && LyAds.isAdReady("revive_hd"))
				{
					Debug.Log("吃鸡模式   玩家准备复活");
					UIManager.Instance.OpenUIWindow("VideoRevive");
				}
				else
				{
					Debug.Log("没有复活次数 或者广告");
					MonoSingleton<SceneLoader>.Instance.m_battleMgr.PlayerDead();
				}
			}
		}

		public void Revive()
		{
			this.m_BlackHoleCtrl.Revive();
		}

		public void InitComponent(object owner)
		{
			this.m_BlackHoleCtrl = (BlackHoleCtrl)owner;
		}
	}
}
