/*
 * Sizes a hole from its current level data and animates its growth on each level-up. InitComponent
 * must run after the hole data is initialized: it reads the current radius to set the collider and
 * child scales, fixes the ratio between transform scale and radius, and subscribes SizeGrow to
 * LevelUpEvent. Each growth lerps the SizeScaler's scale over growTime while pinning its height
 * and the crown's Y scale.
 */
using System.Collections;
using DG.Tweening;
using QFramework;
using UnityEngine;

namespace BlackHole.Player
{
	public class HoleLevelUpCtrl : MonoBehaviour, IComponent
	{
		protected float scaleRadiusRatio;
		protected float growTime = 0.5f;
		protected Vector3 spinHolderOriginPos;
		protected Vector3 scaleSyncHolderOriginPos;
		protected Vector3 sizeScalerOriginWorldPos;
		protected Vector3 baseScale;
		protected Transform scaleSyncHolder;
		protected Transform spinHolder;
		protected GameObject crownHolder;
		protected SphereCollider holeCollider;
		protected BlackHoleCtrl m_BlackHoleCtrl;

		protected virtual void Awake()
		{
			this.holeCollider = base.GetComponent<SphereCollider>();
			this.spinHolder = base.transform.Find("SpinHolder");
			this.scaleSyncHolder = base.transform.Find("ColliderScaleSyncHolder");
			this.crownHolder = base.transform.Find("ColliderScaleSyncHolder/Crown").gameObject;
		}

		protected virtual void InitializeScale()
		{
			this.spinHolderOriginPos = this.spinHolder.position;
			this.scaleSyncHolderOriginPos = this.scaleSyncHolder.position;
			this.sizeScalerOriginWorldPos = base.transform.position;
			this.holeCollider.radius = (float)this.m_BlackHoleCtrl.HoleData.CurrentHoleData.Radius;
			this.spinHolder.LocalScale(this.holeCollider.radius / 1.5f);
			this.scaleSyncHolder.LocalScale(this.spinHolder.transform.localScale);
			this.baseScale = base.transform.localScale;
			// For example, a local X scale of 1 and a radius of 3 give a ratio of 1/3, so the next
			// line leaves the scale at 1, and a later radius of 4.5 grows it to 1.5.
			this.scaleRadiusRatio = base.transform.localScale.x / (float)this.m_BlackHoleCtrl.HoleData.CurrentHoleData.Radius;
			base.transform.localScale = this.baseScale * ((float)this.m_BlackHoleCtrl.HoleData.CurrentHoleData.Radius * this.scaleRadiusRatio);
			this.crownHolder.transform.LocalScaleY(1f);
		}

		protected virtual void SizeGrow(PlayerHole currentLevelData, PlayerHole nextLevelData)
		{
			// Grows to the radius carried by the first event argument.
			base.StartCoroutine(this.SizeGrowLerp((float)currentLevelData.Radius));
		}

		private IEnumerator SizeGrowLerp(float targetRadius)
		{
			float elapsedTime = 0f;
			Vector3 endScale = this.baseScale * (targetRadius * this.scaleRadiusRatio);
			while (elapsedTime < this.growTime)
			{
				elapsedTime += Time.deltaTime;
				// Each frame lerps from the current scale with t = elapsed / growTime, so the
				// scale nears the target faster than a linear lerp would. The assignment after the
				// loop lands exactly on it.
				base.transform.localScale = Vector3.Lerp(base.transform.localScale, endScale, elapsedTime / this.growTime);
				// The height is restored to its starting world Y so that scaling does not move the
				// hole up or down.
				base.transform.position = new Vector3(base.transform.position.x, this.sizeScalerOriginWorldPos.y, base.transform.position.z);
				this.crownHolder.transform.LocalScaleY(1f);
				yield return null;
			}
			base.transform.localScale = endScale;
			base.transform.position = new Vector3(base.transform.position.x, this.sizeScalerOriginWorldPos.y, base.transform.position.z);
			this.crownHolder.transform.LocalScaleY(1f);
		}

		public void SetFirstPlaceIndicatorActive(bool isActive)
		{
			if (isActive)
			{
				if (!this.crownHolder.activeInHierarchy)
				{
					this.crownHolder.SetActive(true);
					return;
				}
			}
			else if (this.crownHolder.activeInHierarchy)
			{
				this.crownHolder.SetActive(false);
			}
		}

		public void InitComponent(object owner)
		{
			this.m_BlackHoleCtrl = (BlackHoleCtrl)owner;
			this.InitializeScale();
			this.crownHolder.SetActive(false);
			this.m_BlackHoleCtrl.HoleData.LevelUpEvent += this.SizeGrow;
		}
	}
}
