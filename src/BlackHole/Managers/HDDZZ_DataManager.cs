/*
 * Keeps per-round counters and rank data in a process-wide singleton. Both reset methods clear
 * only SceneObjsScorCount; TotalScore_SingleRound is zeroed elsewhere, for example by
 * GameController.OnRestartGame.
 */
using System.Collections.Generic;
using DalneNor.Base;
using QFramework;

namespace BlackHole.Managers
{
    public class HDDZZ_DataManager : Singleton<HDDZZ_DataManager>
    {
        private HDDZZ_DataManager() { }

        /// <summary>
        /// 总分数
        /// </summary>
        public int TotalScore_SingleRound { get; set; }

        /// <summary>
        /// 经验值
        /// </summary>
        public int Exp_SingleRound { get; set; }

        /// <summary>
        /// 场景静物单轮消除数量
        /// </summary>
        public int SceneObjsScorCount { get; set; }

        public List<PlayerRankData> PlayerRankData { get; set; }

        /// <summary>
        /// GameController's rank condition treats 0 here as no qualifying rank.
        /// </summary>
        public int HighestRank_SingleRound { get; set; }

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
        }

        /// <summary>
        /// Despite the method name, TotalScore_SingleRound keeps its value.
        /// </summary>
        public void ResetTotalScore()
        {
            SceneObjsScorCount = 0;
        }

        public void ResetRoundData()
        {
            ResetTotalScore();
        }
    }
}   
