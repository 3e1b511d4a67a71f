/*
 * Builds the local player's hole and links its score, kills and death to UI notifications and
 * battle ranking. Awake spawns a camera holder beside SizeScaler, then registers data and
 * components, using player variants for revive and level-up. Start initializes the data before
 * each component and may grant extra levels from buffs. The overrides of AddKillCount,
 * SetAttackerName and Death add UI updates and, in Battle scenes, BattleRankData records.
 * Despawning returns the camera holder to its pool, and destroying the object unregisters the
 * components.
 */
using BlackHole;
using BlackHole.Battle;
using BlackHole.Managers;
using BlackHole.UI.Core;
using BlackHole.UI.Views;
using DalneNor.Base;
using DalneNor.Timer;
using welvabex;
using PathologicalGames;
using QFramework;
using UnityEngine;

namespace BlackHole.Player
{
	public class PlayerHoleCtrl : BlackHoleCtrl
	{
		private PlayerMoveCtrl m_playerMoveCtrl;
		private Transform m_SizeScaler;
		private Transform m_PlayerCamera;

		private void Awake()
		{
			this.m_SizeScaler = base.transform.Find("SizeScaler");
			// The camera holder must be spawned before PlayerLevelUpCtrl is added, because that
			// component looks it up in its Awake.
			this.SpawnCamera();
			this.RegisterHoleData(new HoleData());
			this.RegisterHoleMoveCtrl(base.gameObject.AddComponent<HoleMoveCtrl>());
			this.RegisterHoleDeathCtrl(this.m_SizeScaler.gameObject.AddComponent<HoleDeathCtrl>());
			this.RegisterHoleReviveCtrl(this.m_SizeScaler.gameObject.AddComponent<PlayerReviveCtrl>());
			this.RegisterHoleConsumeCtrl(this.m_SizeScaler.gameObject.AddComponent<HoleConsumeCtrl>());
			this.RegisterHoleLevelUpCtrl(this.m_SizeScaler.gameObject.AddComponent<PlayerLevelUpCtrl>());
			this.RegisterPlayerUICtrl(base.transform.Find("SizeScaler/ColliderScaleSyncHolder/HoleUI").gameObject.AddComponent<PlayerUICtrl>());
			this.m_playerMoveCtrl = base.gameObject.AddComponent<PlayerMoveCtrl>();
			this.BlackHoleType = BlackHoleType.Player_Local;
			base.gameObject.tag = "Player";
			this.m_SizeScaler.gameObject.tag = "Player";
		}

		private void Start()
		{
			this.HoleData.InitializeData();
			this.m_holeMoveCtrl.InitComponent(this);
			this.m_holeDeathCtrl.InitComponent(this);
			this.m_holeReviveCtrl.InitComponent(this);
			this.m_holeConsumeCtrl.InitComponent(this);
			this.m_holeLevelUpCtrl.InitComponent(this);
			this.m_playerUICtrl.InitComponent(this);
			this.m_playerMoveCtrl.InitComponent(this);
			this.RegisterEvents();
			this.BlackHoleState = BlackHoleState.Alive;
			// For example, starting at level 1 with both buffs, the speed buff gives level 2 and
			// the size buff gives level 3, and the extra size level is skipped since 3 > 2. With
			// only the size buff, the hole also reaches level 3.
			if (GarvedexGameKernel.Get<LocalDataMgr>().HasSpeedBuff && this.HoleData.CurrentHoleLevel <= 2)
			{
				this.HoleData.LevelUp();
			}
			if (GarvedexGameKernel.Get<LocalDataMgr>().HasSizeBuff)
			{
				this.HoleData.LevelUp();
				if (this.HoleData.CurrentHoleLevel <= 2)
				{
					this.HoleData.LevelUp();
				}
			}
		}

		private void SpawnCamera()
		{
			this.m_PlayerCamera = PoolManager.Pools["BlackHoles"].Spawn("ScaleSyncHolder_PlayerCamera", base.transform);
			// Copying SizeScaler's local transform aligns the holder with the hole, and the rename
			// gives it the name that PlayerLevelUpCtrl searches for.
			this.m_PlayerCamera.localPosition = this.m_SizeScaler.localPosition;
			this.m_PlayerCamera.localRotation = this.m_SizeScaler.localRotation;
			this.m_PlayerCamera.localScale = this.m_SizeScaler.localScale;
			this.m_PlayerCamera.name = "ScaleSyncHolder_PlayerCamera";
		}

		private void RegisterEvents()
		{
			// Score gains are shown in the UI, and each level-up shows the new level's title.
			this.m_holeData.AddScoreEvent +=  this.UpdateUIScore;
			this.m_holeData.LevelUpEvent += this.DisplayUITitle;
		}

		private void UnregisterEvents()
		{
			this.m_holeData.AddScoreEvent -=  this.UpdateUIScore;
			this.m_holeData.LevelUpEvent -= this.DisplayUITitle;
		}

		private void UpdateUIScore(int targetScore, int currentScore_ThisLevel, int currentScore_Total)
		{
			 GarvedexGameKernel.Get<AppFacade>().SendNotification("SHOWADDSCORE", targetScore);
		}

		private void UpdateUIKillCount()
		{
			// The total kill count is sent only in Classic scenes, while this life's kill streak
			// is sent in every scene.
			if ( GarvedexGameKernel.Get<LocalDataMgr>().CurLoadSceneType == SceneType.Classic)
			{
				 GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGEATOTHER", this.HoleData.CurrentKillCount_Total);
			}
			 GarvedexGameKernel.Get<AppFacade>().SendNotification("SHOWKILLSTREAKTITLE", this.HoleData.CurrentKillCount_ThisLife);
		}

		private void DisplayUITitle(PlayerHole currentLevelData, PlayerHole nextLevelData)
		{
			 GarvedexGameKernel.Get<AppFacade>().SendNotification("SHOWHOLELEVELTITLE", this.HoleData.CurrentHoleLevel);
		}

		/// <summary>
		/// Untags only the root object, removes the movement component and unregisters the others
		/// in reverse order of registration.
		/// </summary>
		private void ResumeHoleState()
		{
			this.tag = "Untagged";
            Destroy(m_playerMoveCtrl);
            UnRegisterPlayerUICtrl();
            UnRegisterHoleLevelUpCtrl();
			UnRegisterHoleConsumeCtrl();
			UnRegisterHoleReviveCtrl();
			UnRegisterHoleDeathCtrl();
			UnRegisterHoleMoveCtrl();
			MonoBehaviour.print("卸载模块脚本，还原物体到初始状态");
		}

		public override void AddKillCount(int killCount)
		{
			base.AddKillCount(killCount);
			this.UpdateUIKillCount();
			if ( GarvedexGameKernel.Get<LocalDataMgr>().CurLoadSceneType == SceneType.Battle)
			{
				 BattleRankData.AddPlayerKill();
			}
		}

		public override void SetAttackerName(string attackerName)
		{
			base.SetAttackerName(attackerName);
			if ( GarvedexGameKernel.Get<LocalDataMgr>().CurLoadSceneType == SceneType.Battle)
			{
				 BattleRankData.SetKillName(attackerName);
			}
		}

		public override void Death()
		{
			base.Death();
			if ( GarvedexGameKernel.Get<LocalDataMgr>().CurLoadSceneType == SceneType.Battle)
			{
				 BattleRankData.IsPlayerDead = true;
			}
		}

		private void OnDespawned()
		{
			this.UnregisterEvents();
			// Returns the camera holder to the pool, parented under the pool's transform.
			PoolManager.Pools["BlackHoles"].Despawn(this.m_PlayerCamera, PoolManager.Pools["BlackHoles"].transform);
		}

		private void OnDestroy()
		{
			this.ResumeHoleState();
		}
	}
}
