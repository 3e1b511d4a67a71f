/*
 * Acts as the hub for one hole. Separate move, death, revive, consume, level-up and UI components
 * are registered into it from outside, and its public methods forward to them. Most forwarding
 * methods first check that the needed component or HoleData is registered, and log and return when
 * it isn't. HoleData carries the score, level and names read by the ranking and consume code.
 * Death also applies a one-revive rule before announcing the kill.
 */
using BlackHole.Global;
using DalneNor.Base;
using DalneNor.Log;
using UnityEngine;

namespace BlackHole.Player
{
    public class BlackHoleCtrl : MonoBehaviour
    {
        #region Field
        /// <summary>
        /// Component references stay null until the matching Register method is called.
        /// </summary>
        protected IHoleMoveCtrl m_holeMoveCtrl;
        protected IHoleDeathCtrl m_holeDeathCtrl;
        protected IHoleReviveCtrl m_holeReviveCtrl;
        protected HoleData m_holeData;
        protected HoleConsumeCtrl m_holeConsumeCtrl;
        protected HoleLevelUpCtrl m_holeLevelUpCtrl;
        protected PlayerUICtrl m_playerUICtrl;
        #endregion

        #region Prop
        public BlackHoleType BlackHoleType { get; set; }

        /// <summary>
        /// Read by the AI consume check, which never swallows a hole in the Invincible state.
        /// </summary>
        public BlackHoleState BlackHoleState { get; set; }
        #endregion

        /// <summary>
        /// True while the hole still has its one revive: the first Death clears it, and the second
        /// marks the hole Dead.
        /// </summary>
        public bool isCanRivive = true;

        private void Start()
        {
            // Reset at Start, so each newly started hole gets its revive back.
            isCanRivive = true;
        }

        #region Function
        public IHoleMoveCtrl HoleMoveCtrl
        {
            get
            {
                return m_holeMoveCtrl;
            }
        }

        public void RegisterHoleMoveCtrl(IHoleMoveCtrl holeMoveCtrl)
        {
            m_holeMoveCtrl = holeMoveCtrl;
        }

        public void UnRegisterHoleMoveCtrl()
        {
            // The interface reference is cast to its component type so Unity's Destroy can remove
            // it; the field keeps its reference.
            Destroy(m_holeMoveCtrl as HoleMoveCtrl);
        }

        public void RegisterHoleDeathCtrl(IHoleDeathCtrl holeDeathCtrl)
        {
            m_holeDeathCtrl = holeDeathCtrl;
        }

        public void UnRegisterHoleDeathCtrl()
        {
            Destroy(m_holeDeathCtrl as HoleDeathCtrl);
        }

        public void RegisterHoleReviveCtrl(IHoleReviveCtrl holeReviveCtrl)
        {
            m_holeReviveCtrl = holeReviveCtrl;
        }

        public void UnRegisterHoleReviveCtrl()
        {
            Destroy(m_holeReviveCtrl as HoleReviveCtrl);
        }

        /// <summary>
        /// Death and the ranking code read this without a null check, so HoleData has to be
        /// registered before they run.
        /// </summary>
        public HoleData HoleData
        {
            get
            {
                return m_holeData;
            }
        }

        public void RegisterHoleData(HoleData holeData)
        {
            m_holeData = holeData;
        }

        public void RegisterHoleConsumeCtrl(HoleConsumeCtrl holeConsumeCtrl)
        {
            m_holeConsumeCtrl = holeConsumeCtrl;
        }

        public void UnRegisterHoleConsumeCtrl()
        {
            Destroy(m_holeConsumeCtrl);
        }
        public void RegisterHoleLevelUpCtrl(HoleLevelUpCtrl holeLevelUpCtrl)
        {
            m_holeLevelUpCtrl = holeLevelUpCtrl;
        }

        public void UnRegisterHoleLevelUpCtrl()
        {
            Destroy(m_holeLevelUpCtrl);
        }

        public void RegisterPlayerUICtrl(PlayerUICtrl playerUICtrl)
        {
            m_playerUICtrl = playerUICtrl;
        }

        public void UnRegisterPlayerUICtrl()
        {
            Destroy(m_playerUICtrl);
        }

        public virtual void Move(Vector2 dir)
        {
            if (m_holeMoveCtrl == null)
            {
                this.Log("Did not register IHoleMoveCtrl!");
                return;
            }
            m_holeMoveCtrl.OnHoleMove(dir);
        }

        public virtual void Death()
        {
            if (m_holeDeathCtrl == null)
            {
                this.Log("Did not register IHoleDeathCtrl!");
                return;
            }
            // The death controller runs before the revive bookkeeping, so it sees the hole in the
            // state it had before this death.
            m_holeDeathCtrl.HoleDeath();

            // Example: the first death flips isCanRivive to false and leaves BlackHoleState
            // unchanged; a second death sets Dead.
            if (isCanRivive)
            {
                isCanRivive = false;
            }
            else
            {
                BlackHoleState = BlackHoleState.Dead;
            }

            // The kill message uses AttackerName, so SetAttackerName has to be called before Death
            // for the right name to appear.
            GarvedexGameKernel.Get<AppFacade>().SendNotification("SHOWKILLRECORD", string.Format("<color=#f95050>{0}</color> 吞噬了 <color=#f95050>{1}</color>", HoleData.AttackerName, HoleData.PlayerName));
        }

        public virtual void Revive()
        {
            if (m_holeReviveCtrl == null)
            {
                this.Log("Did not register IHoleReviveCtrl!");
                return;
            }
            m_holeReviveCtrl.Revive();
        }

        public virtual void SetHoleName(string holeName)
        {
            if (m_holeData == null)
            {
                this.Log("Did not register IHoleData!");
                return;
            }
            // Updates both the stored name and the on-screen label; the UI controller is not
            // checked, so it must be registered too.
            m_holeData.SetHoleName(holeName);
            m_playerUICtrl.SetHoleName(holeName);
        }

        public virtual void SetAttackerName(string attackerName)
        {
            if (m_holeData == null)
            {
                this.Log("Did not register IHoleData!");
                return;
            }
            m_holeData.SetAttackerName(attackerName);
        }

        public virtual void AddScore(int targetScore)
        {
            if (m_holeData == null)
            {
                this.Log("Did not register IHoleData!");
                return;
            }
            m_holeData.AddScore(targetScore);
        }

        public virtual void AddKillCount(int killCount)
        {
            if (m_holeData == null)
            {
                this.Log("Did not register IHoleData!");
                return;
            }
            m_holeData.AddKillCount(killCount);
        }

        public void CheckLevelUp()
        {
            if (m_holeData == null)
            {
                this.Log("Did not register IHoleData!");
                return;
            }
            m_holeData.CheckLevelUp();
        }

        /// <summary>
        /// Returns null when no HoleData is registered; the AI consume check uses the result
        /// directly.
        /// </summary>
        public PlayerHole GetHoleLevelData()
        {
            if (m_holeData == null)
            {
                this.Log("Did not register IHoleData!");
                return null;
            }
            return m_holeData.CurrentHoleData;
        }

        /// <summary>
        /// Called by the rank manager when the leader changes; a level-up controller must be
        /// registered.
        /// </summary>
        public void SetFirstPlaceIndicatorActive(bool isActive)
        {
            m_holeLevelUpCtrl.SetFirstPlaceIndicatorActive(isActive);
        }
        #endregion
    }
}
