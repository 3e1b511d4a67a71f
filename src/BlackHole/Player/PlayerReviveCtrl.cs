/*
 * Adds the player's revive UI to the base revive delay. Outside Battle it opens a death ad, and
 * during the wait it shows the ResumeView with the attacker's name and a countdown.
 */
using System.Collections;
using BlackHole.Managers;
using BlackHole.UI.Core;
using BlackHole.UI.Views;
using DalneNor.Base;
using welvabex;
using QFramework;
using UnityEngine;

namespace BlackHole.Player
{
	public class PlayerReviveCtrl : HoleReviveCtrl
	{
		/// <summary>
		/// This method is not an iterator, so its body runs as soon as Revive starts the coroutine.
		/// The base coroutine it returns supplies the timing.
		/// </summary>
		protected override IEnumerator ReviveCoroutine()
		{
			if (GarvedexGameKernel.Get<LocalDataMgr>().CurLoadSceneType != SceneType.Battle)
			{
				LyAds.openAd("hd_death", delegate(bool isSuccess)
				{
					if (isSuccess)
					{
						LyAnalytics.eventNum("ad_classic_death");
					}
				});
			}
			base.StartCoroutine(this.ReviveCountDown());
			return base.ReviveCoroutine();
		}

		private IEnumerator ReviveCountDown()
		{
			UIManager.Instance.OpenUIWindow<ResumeView>();
			GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGENAME", this.m_BlackHoleCtrl.HoleData.AttackerName);
			int i = 0;
			// With a reviveTime of 3, it sends 3, 2 and 1, one second apart.
			while (i < (int)this.reviveTime)
			{
				GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGETIME", (int)(this.reviveTime - i));
				yield return new WaitForSeconds(1f);
				i++;
			}
			UIManager.Instance.CloseUIWindow<ResumeView>(true);
			yield break;
		}
	}
}
