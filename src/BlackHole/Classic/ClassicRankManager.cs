/*
 * Keeps a live leaderboard for a classic round. On enable in the Start or Playing state, it copies
 * the round's players and their hole data into two parallel lists. Then, each frame while the game
 * is Playing, it re-sorts both lists together by total score and moves the first-place indicator
 * when the leader changes. It also finds the local player's place by name and sends the top five
 * plus the player's own row to the UI.
 */
using BlackHole.Managers;
using BlackHole.Player;
using DalneNor.Base;
using QFramework;
using System.Collections.Generic;
using UnityEngine;

namespace BlackHole.Classic
{
    public class ClassicRankManager : MonoBehaviour
    {

        /// <summary>
        /// playerList and dataList stay index-aligned: dataList[i] is playerList[i].HoleData, which
        /// CalculRank relies on when it swaps them together.
        /// </summary>
        private List<BlackHoleCtrl> playerList;
        private List<HoleData> dataList;
        private List<PlayerRankData> rankData;
        /// <summary>
        /// The local player's row, reused across frames and sent as the last entry of every rank
        /// update.
        /// </summary>
        private PlayerRankData mainData;

        /// <summary>
        /// The hole currently showing the first-place indicator; it starts as the first player in
        /// join order.
        /// </summary>
        private BlackHoleCtrl oldKing;

        void OnEnable()
        {
            if (Singleton<GameController>.Instance.CurGameState == GameController.GameState.Start ||
                Singleton<GameController>.Instance.CurGameState == GameController.GameState.Playing)
            {
                #region  代码块

                if (dataList == null)
                {
                    playerList = new List<BlackHoleCtrl>();
                }
                playerList.Clear();
                // playerList is this manager's own copy of SingleRoundPlayers, so clearing and
                // reordering it leaves the shared list alone.
                playerList.AddRange(ClassicRankData.SingleRoundPlayers);

                if (dataList == null)
                {
                    dataList = new List<HoleData>();
                }
                dataList.Clear();
                if (rankData == null)
                {
                    rankData = new List<PlayerRankData>();
                }
                rankData.Clear();
                if (mainData == null)
                {
                    mainData = new PlayerRankData();
                }

                // The round must have at least one player here, or this index throws.
                oldKing = playerList[0];
                for (int i = 0; i < playerList.Count; i++)
                {
                    dataList.Add(playerList[i].HoleData);
                }
                #endregion
            }
        }
        private void Update()
        {
            if (Singleton<GameController>.Instance.CurGameState == GameController.GameState.Playing)
            {
                CalculRank();
            }
        }

        /// <summary>
        /// Because the lists stay sorted between frames, swaps happen only for holes whose scores
        /// changed order since the last call.
        /// </summary>
        void CalculRank()
        {
            //对积分进行排序
            for (int i = 0; i < dataList.Count - 1; i++)
            {
                for (int j = 0; j < dataList.Count - 1 - i; j++)
                {
                    if (dataList[j].CurrentScore_Total < dataList[j + 1].CurrentScore_Total)
                    {
                        HoleData tempData = dataList[j];
                        dataList[j] = dataList[j + 1];
                        dataList[j + 1] = tempData;

                        BlackHoleCtrl tempPlayer = playerList[j];
                        playerList[j] = playerList[j + 1];
                        playerList[j + 1] = tempPlayer;
                    }
                }
            }

            // The indicator is switched only when the leader changes, not on every frame.
            if (oldKing != playerList[0])
            {
                oldKing.SetFirstPlaceIndicatorActive(false);
                playerList[0].SetFirstPlaceIndicatorActive(true);
                oldKing = playerList[0];
            }
            //添加玩家数据
            for (int i = 0; i < dataList.Count; i++)
            {
                // If the local player's name is not found, mainData keeps its values from the
                // previous frame.
                if (dataList[i].PlayerName.Equals(GarvedexGameKernel.Get<LocalDataMgr>().myPlayerData.PlayerName))
                {
                    mainData.rankID = i + 1;
                    mainData.levelScore = dataList[i].CurrentScore_Total + string.Empty;
                    mainData.playerName = dataList[i].PlayerName;
                    break;
                }
            }

            PostRank();
        }

        /// <summary>
        /// 向UI层发送数据，更新排名
        /// </summary>
        void PostRank()
        {
            // The same list instance is cleared and refilled each frame, so a receiver that keeps
            // the reference will see the next frame's rows.
            rankData.Clear();
            // Reads the first five sorted entries, so the round needs at least five holes. The
            // player's own row is appended sixth even when it is already in the top five.
            for (int i = 0; i < 5; i++)
            {
                PlayerRankData data = new PlayerRankData();
                data.rankID = i + 1;
                data.levelScore = dataList[i].CurrentScore_Total + string.Empty;
                data.playerName = dataList[i].PlayerName;
                data.isSelf = dataList[i].PlayerName.Equals(mainData.playerName) ? 1 : 0;
                rankData.Add(data);
            }
            //加入主角数据
            rankData.Add(mainData);

            //发送数据到rankView
            GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGRANKINFO", rankData);
        }
    }
}
