/*
 * Builds an AI-controlled hole. Awake registers a data object and the move, death, revive,
 * consume, level-up and UI components, and tags the root and its SizeScaler child so other holes'
 * consume checks treat it as prey. It also schedules a behavior tree to be attached later. Start
 * initializes the data before any component, because components such as the level-up control read
 * the current level data when they are initialized. Destroying the object unregisters those
 * components again.
 */
using System.Collections.Generic;
using BlackHole;
using BlackHole.Battle;
using BlackHole.Loader;
using BlackHole.Managers;
using BlackHole.UI.Core;
using BlackHole.UI.Views;
using BlackHole.Weapon;
using BehaviorDesigner.Runtime;
using DG.Tweening;
using DalneNor.Timer;
using welvabex;
using PathologicalGames;
using QFramework;
using UnityEngine;
using UnityEngine.Events;

namespace BlackHole.Player
{
	public class EnemyAIHoleCtrl : BlackHoleCtrl
	{
		private EnemyAIMoveCtrl m_EnemyAIMoveCtrl;
		private Transform m_SizeScaler;

		public BehaviorTree m_bt;

		public ExternalBehavior m_eb;

		public List<Transform> sharedObjBases;

		public List<BlackHoleCtrl> sharedBlackHoles;

		public BlackHoleCtrl m_TargetEnemy;

		public Transform m_TargetEat;

		public float CheckRange = 5f;

		public int FindCount;

		private void Awake()
		{
			// The death, revive, consume and level-up components are added to the SizeScaler child
			// and look up its own children in their Awake, so SizeScaler must exist before any of
			// them is added.
			this.m_SizeScaler =  transform.Find("SizeScaler");
			this.RegisterHoleData(new EnemyHoleData());
			this.RegisterHoleMoveCtrl( gameObject.AddComponent<HoleMoveCtrl>());
			this.RegisterHoleDeathCtrl( m_SizeScaler.gameObject.AddComponent<HoleDeathCtrl>());
			this.RegisterHoleReviveCtrl( m_SizeScaler.gameObject.AddComponent<HoleReviveCtrl>());
			this.RegisterHoleConsumeCtrl( m_SizeScaler.gameObject.AddComponent<EnemyAIHoleConsumeCtrl>());
			this.RegisterHoleLevelUpCtrl( m_SizeScaler.gameObject.AddComponent<HoleLevelUpCtrl>());
			this.RegisterPlayerUICtrl( transform.Find("SizeScaler/ColliderScaleSyncHolder/HoleUI").gameObject.AddComponent<PlayerUICtrl>());
			this.m_EnemyAIMoveCtrl =  gameObject.AddComponent<EnemyAIMoveCtrl>();
			base.gameObject.tag = "Enemy_AI";
			m_SizeScaler.gameObject.tag = "Enemy_AI";
			// The task name includes this object's hash code, so each hole schedules its own task.
			// The callback adds a BehaviorTree and assigns the BlackHoleAI external behavior
			// loaded from Resources.
			TimerTaskManager.CreateUnityTimeTask(
				"Add" + GetHashCode(), 
				() =>
				{
					this.m_bt =  base.gameObject.AddComponent<BehaviorTree>();
					this.m_eb =
						Resources.Load("hddzz/BehaviorDesigner/BlackHoleAI") as ExternalBehavior;
					this.m_bt.ExternalBehavior = this.m_eb;	
				}, 
				4.0F,
				1,
				true);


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
			this.m_EnemyAIMoveCtrl.InitComponent(this);
			this.RegisterEvents();
			this.BlackHoleType = BlackHoleType.AI;
			this.BlackHoleState = BlackHoleState.Alive;
		}

		private void RegisterEvents()
		{
		}

		private void UnregisterEvents()
		{
		}

		/// <summary>
		/// Undoes Awake after untagging the root object, unregistering components in reverse order
		/// of registration. The SizeScaler child keeps its tag.
		/// </summary>
		private void ResumeHoleState()
		{
			this.tag = "Untagged";
            Destroy(m_EnemyAIMoveCtrl);
            UnRegisterPlayerUICtrl();
            UnRegisterHoleLevelUpCtrl();
			UnRegisterHoleConsumeCtrl();
			UnRegisterHoleReviveCtrl();
			UnRegisterHoleDeathCtrl();
			UnRegisterHoleMoveCtrl();
		}

		private void OnDestroy()
		{
			this.ResumeHoleState();
		}
	}
}
