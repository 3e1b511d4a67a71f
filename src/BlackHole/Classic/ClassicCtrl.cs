/*
 * Runs one classic round as a MonoBehaviour. Enabling it during the Start or Playing game state
 * spawns the player, shows the start page and begins a chain of coroutines. A three-tick countdown
 * leads into a round timer. When that timer reaches zero, GameOver ranks every hole in
 * ClassicRankData.SingleRoundPlayers by total score, awards points by place from the settlement
 * table, submits the player's rank score and opens the end view. holeDatas and rankDatas persist
 * across enables and are rebuilt at game over, with the ranking step first because the rank data
 * step reads its sorted result.
 */
using BlackHole.Managers;
using BlackHole.Player;
using BlackHole.SceneObject;
using BlackHole.Tools;
using DalneNor.Base;
using welvabex;
using QFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameRank = BlackHole.Global.GameRank;

namespace BlackHole.Classic
{
    /// <summary>
    /// 经典环节控制器
    /// </summary>
    public class ClassicCtrl : MonoBehaviour
    {

        /// <summary>
        /// Number of one-second countdown ticks before the round starts; CountDownStart sends 3, 2
        /// and 1, then calls StartGame.
        /// </summary>
        private int startCount = 3;
        /// <summary>
        /// Round length in seconds, set again when each round's timer starts and decremented by the
        /// round coroutine; 180 formats as "03:00" on the first tick.
        /// </summary>
        private int endCount = 180;

        /// <summary>
        /// Holes of this round, sorted at game over by descending total score, so index i is place
        /// i + 1.
        /// </summary>
        private List<HoleData> holeDatas;
        /// <summary>
        /// Rows sent to the end view, built from holeDatas in the same order.
        /// </summary>
        private List<PlayerRankData> rankDatas;

        private void OnEnable()
        {
            // Setup runs only in the Start or Playing state, so enabling the component at any
            // other time does nothing.
            if (Singleton<GameController>.Instance.CurGameState == GameController.GameState.Start ||
                Singleton<GameController>.Instance.CurGameState == GameController.GameState.Playing)
            {
                Singleton<GameController>.Instance.OnPlayGame();
                Singleton<GameController>.Instance.SpawnPlayer(BlackHole.Managers.SceneType.Classic);
                // The lists are allocated once and reused by later rounds; GameOver clears them
                // before refilling.
                if (rankDatas == null)
                {
                    rankDatas = new List<PlayerRankData>();
                }

                if (holeDatas == null)
                {
                    holeDatas = new List<HoleData>();
                }

                // Asks Unity to recompute environment lighting now that the player has been
                // spawned into the scene.
                DynamicGI.UpdateEnvironment();

                OpenGamePage();
                StartCountDown();
            }
        }

        private void StartCountDown()
        {
            StartCoroutine(CountDownStart(startCount));
            MonoSingleton<SoundManager>.Instance.PlaySfx(SoundManager.HDDZZ_AudioSourceType.BgMusic, SoundManager.Clips.Sfx3sCountDown.ToString(), false);
        }

        private IEnumerator CountDownStart(int countTime)
        {
            while (countTime > 0)
            {
                // The remaining count is sent before it is decremented, so listeners receive 3, 2
                // and 1 one second apart and never 0.
                GarvedexGameKernel.Get<AppFacade>().SendNotification("CUTDOWN", countTime);
                countTime--;
                yield return new WaitForSeconds(1);
            }
            // Reached after the third one-second wait, about three seconds after the countdown
            // began.
            StartGame();
        }

        private void StartGame()
        {
            CloseGamePage();
            MonoSingleton<SoundManager>.Instance.PlaySfx(SoundManager.HDDZZ_AudioSourceType.BgMusic, SoundManager.Clips.MusicSingleMode.ToString(), true);

            // Resetting here gives a full round even when the component is enabled again after an
            // earlier round.
            endCount = 180;
            StartCoroutine(CountDownGaming());
        }

        private void OpenGamePage()
        {
            UIManager.Instance.OpenUIWindow<StartGameView>();
        }

        private void CloseGamePage()
        {
            UIManager.Instance.CloseUIWindow<StartGameView>();

            UIManager.Instance.OpenUIWindow<ClassicalPlayView>();
        }

        private IEnumerator CountDownGaming()
        {
            while (endCount > 0)
            {
                // Example: endCount 75 gives min 1 and sec 15; each part is split into digits with
                // / 10 and % 10, so both are zero-padded and the result is "01:15".
                int min = endCount / 60;
                int sec = endCount - min * 60;

                string secStr = string.Format("{0}{1}", sec / 10, sec % 10);
                string minStr = string.Format("{0}{1}", min / 10, min % 10);
                string timeValue = string.Format("{0}:{1}", minStr, secStr);
                GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGRGAMECUTDOWN", timeValue);
                // The last value the loop sends is "00:01"; GameOver sends "00:00" itself.
                endCount--;
                yield return new WaitForSeconds(1);
            }
            GameOver();
        }

        private void GameOver()
        {
            // Stops the countdown coroutines this component started, so neither can drive the
            // round flow again.
            StopAllCoroutines();
            // The ad result is used only to record an analytics event when the ad succeeds.
            OpenAdResultCallback callback = (bool isSuccess) => {
                if (isSuccess)
                {
                    LyAnalytics.eventNum("ad_classic_finish");
                }
            };
            LyAds.openAd("hd_finish", callback);
            Singleton<GameController>.Instance.OnGameEnd();
            GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGRGAMECUTDOWN", "00:00");
            // Must run before CalculateRankData, which reads holeDatas in sorted order. Both must
            // run before points is read, because CalculateRankData sets Exp_SingleRound for the
            // player.
            CalculateRankList();
            CalculateRankData();

            int points = Singleton<HDDZZ_DataManager>.Instance.Exp_SingleRound;
            // Adds the previously stored rank score to this round's points; a stored value that is
            // not a number makes int.Parse throw.
            if (!string.IsNullOrEmpty(GameRank.getSelfRankScore()))
            {
                points += int.Parse(GameRank.getSelfRankScore());
            }

            // The result code from the submit is ignored.
            GameRank.SubmitRankScore(points + string.Empty, delegate (int retcode)
            {
            });

            // 180 - endCount is the number of seconds played; after a full round endCount is 0, so
            // the value logged is 180.
            LyAnalytics.eventValue("classic_game_score", new Dictionary<string, string>()
            {
                { "score", GarvedexGameKernel.Get<LocalDataMgr>().myPlayerData.CurrentScore_Total.ToString() }
            }, 180 - endCount);

            ShowRank();
            // Empties the shared player list and sets it to null, so it has to be assigned again
            // before the next round reads it; the ranking above has already copied the hole data
            // it needs.
            ClassicRankData.ResetRankData();

            Singleton<GameController>.Instance.CheckSkinUnlock();

            GameRank.SetSelfGoods(8848, 1);
        }

        /// <summary>
        /// 计算每个玩家名次
        /// </summary>
        private void CalculateRankData()
        {
            rankDatas.Clear();
            // Rows follow holeDatas order, so rankID 1 is the highest score.
            for (int i = 0; i < holeDatas.Count; i++)
            {
                PlayerRankData rankData = new PlayerRankData();
                rankData.rankID = i + 1;
                rankData.levelScore = "成绩" + holeDatas[i].CurrentScore_Total;
                // The settlement table is keyed by place as a string, "1" for first place and so
                // on, and gives the points for that place.
                GameSettlement_Classical data = JsonTools.LoadJsonData<GameSettlement_Classical>((i + 1).ToString());
                rankData.levelAdd = "积分 +" + data.Integral;
                rankData.playerName = holeDatas[i].PlayerName;

                // The player's own row is found by name. With duplicate names, the last match sets
                // the round values; if there is no match, those values keep whatever they held
                // before.
                if (rankData.playerName.Equals(GameRank.GetSelfInfo().userName))
                {
                    Singleton<HDDZZ_DataManager>.Instance.Exp_SingleRound = JsonTools.LoadJsonData<GameSettlement_Classical>((i + 1).ToString()).Integral;
                    Singleton<HDDZZ_DataManager>.Instance.HighestRank_SingleRound = i + 1;
                }
                rankDatas.Add(rankData);
            }
        }

        private void ShowRank()
        {
            UIManager.Instance.OpenUIWindow<ClassicalNewEndView>();
            GarvedexGameKernel.Get<AppFacade>().SendNotification("ADDRANKINFO", rankDatas);
        }

        /// <summary>
        /// 对入列的人员排名进行排序
        /// </summary>
        private void CalculateRankList()
        {
            // Copies each player's HoleData reference from the shared round list, which must be
            // set at this point.
            holeDatas.Clear();
            List<BlackHoleCtrl> roundPlayers = ClassicRankData.SingleRoundPlayers;
            for (int i = 0; i < roundPlayers.Count; i++)
            {
                holeDatas.Add(roundPlayers[i].HoleData);
            }
            //对积分进行排序
            for (int i = 0; i < holeDatas.Count - 1; i++)
            {
                // Bubble sort by descending total score; the strict < keeps tied holes in join
                // order. Example: scores 5, 9, 7 become 9, 5, 7 after the first swap and 9, 7, 5
                // after the second.
                for (int j = 0; j < holeDatas.Count - 1 - i; j++)
                {
                    if (holeDatas[j].CurrentScore_Total < holeDatas[j + 1].CurrentScore_Total)
                    {
                        HoleData temp = holeDatas[j];
                        holeDatas[j] = holeDatas[j + 1];
                        holeDatas[j + 1] = temp;
                    }
                }
            }
        }
    }
}
