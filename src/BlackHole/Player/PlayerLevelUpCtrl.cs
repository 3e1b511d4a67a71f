/*
 * Extends the level-up growth for the player so that the camera holder beside SizeScaler scales
 * along with the hole. Each level-up lerps the hole to the new radius and the camera holder to a
 * uniform scale equal to the level's CamDistanceScale, both over growTime, then snaps both to
 * their targets.
 */
using System.Collections;
using DG.Tweening;
using QFramework;
using UnityEngine;

namespace BlackHole.Player
{
	public class PlayerLevelUpCtrl : HoleLevelUpCtrl
	{
		private Transform scaleSyncHolder_Cam;

		protected override void Awake()
		{
			base.Awake();
			// Found by name among the parent's children. PlayerHoleCtrl spawns and names this
			// holder before it adds this component.
			this.scaleSyncHolder_Cam = base.transform.parent.Find("ScaleSyncHolder_PlayerCamera");
		}

        protected override void SizeGrow(PlayerHole currentLevelData, PlayerHole nextLevelData)
		{
			base.StartCoroutine(ChildrenSizeGrowLerp((float)currentLevelData.Radius, (float)currentLevelData.CamDistanceScale));
		}

		private IEnumerator ChildrenSizeGrowLerp(float targetRadius, float targetCamScale)
		{
			float elapsedTime = 0f;
			Vector3 endScale = this.baseScale * (targetRadius * this.scaleRadiusRatio);
			Vector3 endCamScale = new Vector3(targetCamScale, targetCamScale, targetCamScale);
			while (elapsedTime < this.growTime)
			{
				elapsedTime += Time.deltaTime;
				base.transform.localScale = Vector3.Lerp(base.transform.localScale, endScale, elapsedTime / this.growTime);
				this.scaleSyncHolder_Cam.localScale = Vector3.Lerp(this.scaleSyncHolder_Cam.localScale, endCamScale, elapsedTime / this.growTime);
				base.transform.position = new Vector3(base.transform.position.x, this.sizeScalerOriginWorldPos.y, base.transform.position.z);
				this.crownHolder.transform.LocalScaleY(1f);
				yield return null;
			}
			base.transform.localScale = endScale;
			this.scaleSyncHolder_Cam.localScale = endCamScale;
			base.transform.position = new Vector3(base.transform.position.x, this.sizeScalerOriginWorldPos.y, base.transform.position.z);
			this.crownHolder.transform.LocalScaleY(1f);
		}
	}
}
