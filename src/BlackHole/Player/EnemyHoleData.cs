/*
 * Decides when an enemy hole gains a level. Below the maximum level held by LocalDataMgr, it calls
 * LevelUp once this life's score reaches the next level's required score, in every scene type. At
 * the maximum it only logs.
 */
using BlackHole.Managers;
using Debuger;
using DalneNor.Base;
using UnityEngine;
using UnityEngine.Events;

namespace BlackHole.Player
{
	public class EnemyHoleData : HoleData
	{
		public override void CheckLevelUp()
		{
			// Each call raises the level by at most one, so a score that passes two thresholds
			// needs a further call.
			if (this.CurrentHoleLevel < GarvedexGameKernel.Get<LocalDataMgr>().MaxHoleLevel)
			{
				if (GarvedexGameKernel.Get<LocalDataMgr>().CurLoadSceneType == SceneType.Battle)
				{
					if (this.CurrentHoleLevel == GarvedexGameKernel.Get<LocalDataMgr>().MaxHoleLevel - 1)
					{
						// In battle, the last level is reached only when the life score reaches
						// the required score.
						if (this.CurrentScore_ThisLife >= this.NextHoleLevelData.RequiredScore)
						{
							this.LevelUp();
						}
					}
					else if (this.CurrentScore_ThisLife >= this.NextHoleLevelData.RequiredScore)
					{
						this.LevelUp();
					}
				}
				else if (this.CurrentScore_ThisLife >= this.NextHoleLevelData.RequiredScore)
				{
					this.LevelUp();
				}
				return;
			}
			Debug.Log("Max Level achieved! Level: " + this.CurrentHoleLevel);
		}
	}
}
