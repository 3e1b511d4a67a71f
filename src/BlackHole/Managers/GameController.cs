/*
 * Runs the round lifecycle as a singleton: each state method sets Time.timeScale and curGameState,
 * and most also clear the per-round buff flags in LocalDataMgr. OnStartGame loads the scene for
 * the chosen SceneType and hands off to SceneLoader once it finishes. SinglePlayer adds to
 * playerList and AI naming reads usedName, and both lists are created by OnStartGame or
 * OnRestartGame, so one of those must run before SpawnPlayer. Classic and Battle rounds put the
 * main player on a random child of "BornPoint" and an AI hole on every other child, then hand
 * playerList to the rank data. CheckSkinUnlock turns met skin conditions into unlocks and popups.
 */
using System.Collections.Generic;
using BlackHole.Classic;
using BlackHole.Global;
using BlackHole.Loader;
using BlackHole.Player;
using DalneNor.Base;
using welvabex;
using PathologicalGames;
using QFramework;
using UnityEngine;
using UnityEngine.Events;

namespace BlackHole.Managers
{
    /// <summary>
    /// 游戏流程管理 - 类型断层：Single 单机 Classic 经典 Battle 大逃亡
    /// </summary>
    public class GameController : Singleton<GameController>
    {
        public enum GameState
        {
            MainMenu,
            Start,
            Playing,
            Pause,
            Resume,
            PlayerDead,
            End,
            Exit,
        }

        public enum EndGameType
        {
            Normal,
            Win,
            Fail,
        }

        public static bool Init = false;

        public GameState CurGameState => curGameState;

        private GameState curGameState;

        /// <summary>
        /// The local player's pooled hole; kept so DespawnPlayer can strip its controller and
        /// return it to the pool.
        /// </summary>
        private Transform playerTransform;
        /// <summary>
        /// Holds only the most recently spawned AI hole; each SpawnAiPlayer call overwrites it.
        /// </summary>
        private Transform AITransform;

        /// <summary>
        /// Every hole in the current round, main player first; Classic and Battle pass this same
        /// list object to their rank data.
        /// </summary>
        private List<BlackHoleCtrl> playerList;
        /// <summary>
        /// Indexes into LocalDataMgr.RandomName already given to AI holes this round, so no name
        /// repeats within a round.
        /// </summary>
        private List<int> usedName;

        private LocalDataMgr localDataMgr;
        private ServerDataMgr serverDataMgr;

        private GameController() { }

        /// <summary>
        /// Caches both data managers from GarvedexGameKernel; several methods below still fetch
        /// LocalDataMgr from the kernel on each call.
        /// </summary>
        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
            localDataMgr = GarvedexGameKernel.Get<LocalDataMgr>();
            serverDataMgr = GarvedexGameKernel.Get<ServerDataMgr>();
        }

        #region State Manage
        public void OnMainMenu()
        {
            // Restores normal time in case the menu is reached from a paused round.
            Time.timeScale = 1.0f;

            curGameState = GameState.MainMenu;

            DespawnPlayer();
        }

        public void OnStartGame(SceneType type)
        {
            Time.timeScale = 1.0f;

            curGameState = GameState.Start;

            // The cover window is closed before loading starts, and the two lists are reused if
            // they already exist, so holes from the previous round are dropped.
            UIManager.Instance.CloseUIWindow<CoverNewView>();

            if (playerList == null)
                playerList = new List<BlackHoleCtrl>();
            else
                playerList.Clear();

            if (usedName == null)
                usedName = new List<int>();
            else
                usedName.Clear();

            // StartLoad runs only after the async scene load reports isDone, through the callback
            // that SceneChangeManager.LoadScene invokes.
            SceneChangeManager.Instance.LoadLevel(type, () =>
            {
                SceneLoader.Instance.StartLoad(type);
            });

            // Set as soon as the load starts, not when it finishes; LocalDataMgr.MaxHoleLevel
            // depends on this value.
            GarvedexGameKernel.Get<LocalDataMgr>().CurLoadSceneType = type;
        }

        public void OnPlayGame()
        {
            Time.timeScale = 1.0f;

            curGameState = GameState.Playing;
        }

        public void OnPauseGame()
        {
            // A scale of 0 freezes time-scaled updates and physics; all the other state methods
            // except OnGameExit set it back to 1.
            Time.timeScale = 0;

            curGameState = GameState.Pause;
        }

        public void OnResumeGame()
        {
            Time.timeScale = 1.0f;

            // Sets Playing rather than the Resume value, so this class never leaves CurGameState
            // at Resume or Exit.
            curGameState = GameState.Playing;
        }

        public void OnPlayerDead()
        {
            Time.timeScale = 1.0f;

            curGameState = GameState.PlayerDead;

            // Both buffs are cleared so they do not carry into the next round.
            GarvedexGameKernel.Get<LocalDataMgr>().HasSpeedBuff = false;
            GarvedexGameKernel.Get<LocalDataMgr>().HasSizeBuff = false;
        }

        public void OnRestartGame()
        {
            // Zeroes the round score, replaces both lists with empty ones and goes straight to
            // Playing without loading any scene.
            Singleton<HDDZZ_DataManager>.Instance.TotalScore_SingleRound = 0;

            if (playerList != null)
            {
                playerList.Clear();
                playerList = null;
            }

            playerList = new List<BlackHoleCtrl>();

            if (usedName != null)
            {
                usedName.Clear();
                usedName = null;
            }
            usedName = new List<int>();

            Time.timeScale = 1.0f;

            curGameState = GameState.Playing;

            GarvedexGameKernel.Get<LocalDataMgr>().HasSpeedBuff = false;
            GarvedexGameKernel.Get<LocalDataMgr>().HasSizeBuff = false;
        }

        public void OnGameEnd()
        {
            Time.timeScale = 1.0f;

            GarvedexGameKernel.Get<LocalDataMgr>().HasSpeedBuff = false;
            GarvedexGameKernel.Get<LocalDataMgr>().HasSizeBuff = false;

            curGameState = GameState.End;
        }

        public void OnGameExit()
        {
            // The app quits only when the callback reports that the player confirmed; state and
            // time scale stay unchanged.
            LyGames.openExitGame(isConfirmExit =>
            {
                if (isConfirmExit)
                {
                    Application.Quit();
                }
            });
        }
        #endregion

        #region  Player Manage
        public void SpawnPlayer(SceneType type)
        {
            // An unlisted SceneType spawns nothing; Single spawns only the main player and does
            // not publish the list.
            switch (type)
            {
                case SceneType.Single:

                    SinglePlayer();

                    break;
                case SceneType.Classic:

                    ClassicPlayer();

                    // Assigned after ClassicPlayer because that method replaces playerList with a
                    // new list object.
                    ClassicRankData.SingleRoundPlayers = playerList;

                    break;
                case SceneType.Battle:

                    BattlePlayer();

                    BlackHole.Battle.BattleRankData.SingleRoundPlayers = playerList;

                    break;
                default:
                    break;
            }
        }

        public void DespawnPlayer()
        {
            // Only the main player is handled; AI holes are not returned to the pool here.
            if (playerTransform != null)
            {
                // The controller is removed before despawning so a reused pool instance gets a
                // fresh PlayerHoleCtrl from SpawnMainPlayer.
                Object.Destroy(playerTransform.GetComponent<PlayerHoleCtrl>());
                PoolManager.Pools["BlackHoles"].Despawn(playerTransform);
            }
        }

        private void SpawnMainPlayer(Vector3 bornPlace)
        {
            Debug.Log(GarvedexGameKernel.Get<ServerDataMgr>().CurrentSkinID);
            // The prefab name comes from the skin record for the current skin ID, and an ID with
            // no entry in SkinData throws.
            string fileName = GarvedexGameKernel.Get<ServerDataMgr>().SkinData[GarvedexGameKernel.Get<ServerDataMgr>().CurrentSkinID].FileName_BlackHole;

            playerTransform = PoolManager.Pools["BlackHoles"].Spawn(fileName);
            playerTransform.name = "Player";
            // Detached from the pool's parent so the hole sits at the scene root and the position
            // below is a world position.
            playerTransform.SetParent(null);
            playerTransform.position = bornPlace;

            PlayerHoleCtrl newPlayer = playerTransform.gameObject.AddComponent<PlayerHoleCtrl>();
            newPlayer.SetHoleName(BlackHole.Global.GameRank.GetSelfInfo().userName);

            // Registered in LocalDataMgr so other code can reach the local player's controller and
            // hole data.
            GarvedexGameKernel.Get<LocalDataMgr>().myPlayerCtrl = newPlayer;
            GarvedexGameKernel.Get<LocalDataMgr>().myPlayerData = newPlayer.HoleData;

            playerList.Add(newPlayer);
        }

        private void SpawnAiPlayer(Vector3 bornPlace)
        {
            // The skin values are copied into an array so they can be indexed, and any skin can be
            // drawn, locked or not; with 5 skins, Random.Range(0, 5) yields 0 to 4.
            Skins_BlackHole[] randomSkins = new Skins_BlackHole[GarvedexGameKernel.Get<ServerDataMgr>().SkinData.Count];
            GarvedexGameKernel.Get<ServerDataMgr>().SkinData.Values.CopyTo(randomSkins, 0);
            string fileName = randomSkins[Random.Range(0, randomSkins.Length)].FileName_BlackHole;

            AITransform = PoolManager.Pools["BlackHoles"].Spawn(fileName);
            AITransform.name = "Enemy_AI_" + fileName;
            AITransform.SetParent(null);
            AITransform.position = bornPlace;

            EnemyAIHoleCtrl newPlayer = AITransform.gameObject.AddComponent<EnemyAIHoleCtrl>();
            newPlayer.SetHoleName(GetRandomName());
            playerList.Add(newPlayer);
        }

        private string GetRandomName()
        {
            // Integer Random.Range excludes its upper bound; an index already in usedName triggers
            // another draw by recursion. With 3 names and 0 and 2 used, only index 1 can be
            // returned.
            int index = Random.Range(0, GarvedexGameKernel.Get<LocalDataMgr>().RandomName.Count);

            if (usedName.Contains(index))
            {
                return GetRandomName();
            }

            usedName.Add(index);

            return GarvedexGameKernel.Get<LocalDataMgr>().RandomName[index];
        }

        private void SinglePlayer()
        {
            // Single mode uses one fixed spawn point and spawns no AI.
            SpawnMainPlayer(new Vector3(20, 0, -25));
        }

        private void ClassicPlayer()
        {
            #region 固定出生点

            // Requires an active object named "BornPoint" in the loaded scene; its children are
            // the spawn points.
            GameObject bornPoint = GameObject.Find("BornPoint");

            int childCount = bornPoint.transform.childCount;
            List<Transform> children = new List<Transform>(childCount);

            for (int i = 0; i < childCount; i++)
            {
                children.Add(bornPoint.transform.GetChild(i));
            }

            // With 8 children, the player gets one random point and the remaining 7 each get an AI
            // hole.
            int playerIndex = Random.Range(0, childCount);
            Transform player = children[playerIndex];

            // Starts from an empty list, discarding any entries already in playerList.
            playerList = null;
            playerList = new List<BlackHoleCtrl>();
            SpawnMainPlayer(player.position);
            // Removing the player's point keeps any AI from spawning on it.
            children.RemoveAt(playerIndex);

            for (int i = 0; i < children.Count; i++)
            {
                SpawnAiPlayer(children[i].position);
            }

            #endregion
        }

        private void BattlePlayer()
        {
            // Battle uses exactly the same spawn layout as Classic.
            ClassicPlayer();
        }
        #endregion

        #region Skin Data Mgr
        /// <summary>
        /// Unlocks every locked skin whose conditions are met, showing a popup for each; a skin
        /// unlocks and notifies once, at the first condition that matches.
        /// </summary>
        public void CheckSkinUnlock()
        {
            Dictionary<string, Skins_BlackHole> skinData = serverDataMgr.SkinData;
            // The keys are copied into an array so the loop can index them.
            var skinIDs = new string[skinData.Keys.Count];
            skinData.Keys.CopyTo(skinIDs, 0);

            for (int i = 0; i < skinIDs.Length; i++)
            {
                if (skinData[skinIDs[i]].IsUnlocked == 0)
                {

                    // The loop also stops once IsUnlocked is no longer 0, which
                    // SetSkinUnlockStatus sets to 1, so later conditions are skipped.
                    for (int j = 0; j < skinData[skinIDs[i]].UnlockConds1.Length && skinData[skinIDs[i]].IsUnlocked == 0; j++)
                    {
                        switch (skinData[skinIDs[i]].UnlockConds1[j])
                        {
                            //Not Unlock
                            case 0:

                                break;
                            //历史最佳排名
                            case 1:

                                // A stored rank of 0 never qualifies; otherwise a threshold of 3
                                // unlocks for ranks 1 to 3.
                                if (Singleton<HDDZZ_DataManager>.Instance.HighestRank_SingleRound != 0 && Singleton<HDDZZ_DataManager>.Instance.HighestRank_SingleRound <= skinData[skinIDs[i]].UnlockCondValues1[j].ToInt())
                                {
                                    serverDataMgr.SetSkinUnlockStatus(skinIDs[i], true);
                                    GarvedexGameKernel.Get<AppFacade>().SendNotification("SHOWSKINUNLOCK", skinData[skinIDs[i]].FileName_UI);
                                }

                                break;
                            //历史最佳总分数
                            case 2:
                                // Unlocks once the player's rank score reaches the threshold.
                                if (serverDataMgr.CurrentUserScore >= skinData[skinIDs[i]].UnlockCondValues1[j].ToInt())
                                {
                                    serverDataMgr.SetSkinUnlockStatus(skinIDs[i], true);
                                    GarvedexGameKernel.Get<AppFacade>().SendNotification("SHOWSKINUNLOCK", skinData[skinIDs[i]].FileName_UI);
                                }
                                break;
                            //纵向模式次数
                            case 3:
                                if (localDataMgr.BattleTypeCount >= skinData[skinIDs[i]].UnlockCondValues1[j].ToInt())
                                {
                                    serverDataMgr.SetSkinUnlockStatus(skinIDs[i], true);
                                    GarvedexGameKernel.Get<AppFacade>().SendNotification("SHOWSKINUNLOCK", skinData[skinIDs[i]].FileName_UI);
                                }
                                break;
                            //此次游戏的进食百分比
                            case 4:
                                // This threshold is parsed as a float, unlike the integer
                                // thresholds in the other cases.
                                if (localDataMgr.RoundEatPercent >= skinData[skinIDs[i]].UnlockCondValues1[j].ToFloat())
                                {
                                    serverDataMgr.SetSkinUnlockStatus(skinIDs[i], true);
                                    GarvedexGameKernel.Get<AppFacade>().SendNotification("SHOWSKINUNLOCK", skinData[skinIDs[i]].FileName_UI);
                                }
                                break;
                            //此次游戏的排名
                            case 5:
                                // As in case 1, 0 never qualifies and a rank at or below the
                                // threshold unlocks.
                                if (localDataMgr.RoundRankIdx != 0 && localDataMgr.RoundRankIdx <= skinData[skinIDs[i]].UnlockCondValues1[j].ToInt())
                                {
                                    serverDataMgr.SetSkinUnlockStatus(skinIDs[i], true);
                                    GarvedexGameKernel.Get<AppFacade>().SendNotification("SHOWSKINUNLOCK", skinData[skinIDs[i]].FileName_UI);
                                }
                                break;
                            //大逃亡累计胜利次数 || 限时试用
                            case 6:
                                // && binds tighter than ||, so this unlocks when a nonzero win
                                // count meets the threshold, or when the skin has trial time left.
                                if (localDataMgr.BattleWinCount != 0 && localDataMgr.BattleWinCount >= skinData[skinIDs[i]].UnlockCondValues1[j].ToInt() || localDataMgr.GetVideoSkinTime(skinIDs[i]) > 0)
                                {
                                    serverDataMgr.SetSkinUnlockStatus(skinIDs[i], true);
                                    GarvedexGameKernel.Get<AppFacade>().SendNotification("SHOWSKINUNLOCK", skinData[skinIDs[i]].FileName_UI);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            // Only the first still-locked skin flagged for a store comment gets a prompt; the
            // break limits this to one per call.
            for (int i = 0; i < skinIDs.Length; i++)
            {
                if (skinData[skinIDs[i]].UnlockCond_StoreComment == 1 && skinData[skinIDs[i]].IsUnlocked == 0)
                {
                    OpenCommentUI(skinIDs[i]);
                    break;
                }
            }
        }

        private void OpenCommentUI(string unlockSkinID)
        {
            // The prompt opens only when LyGames.isComment() is true and the goods query returns
            // 0.
            if (LyGames.isComment() && BlackHole.Global.GameRank.GetSelfGoods(8848, 0) == 0)
            {
                UIManager.Instance.OpenUIWindow<ShowNewComment>();

                ShowNewCommentMediator mediator = (ShowNewCommentMediator)GarvedexGameKernel.Get<AppFacade>().RetrieveMediator("ShowNewCommentMediator");

                // The first callback unlocks the skin, closes the window and shows the unlock
                // popup, all after openComment calls back; the second only closes the window.
                mediator.SetEvent(() =>
                {
                    LyGames.openComment(() =>
                    {
                        serverDataMgr.SetSkinUnlockStatus(unlockSkinID, true);

                        UIManager.Instance.CloseUIWindow<ShowNewComment>();

                        GarvedexGameKernel.Get<AppFacade>().SendNotification("SHOWSKINUNLOCK", serverDataMgr.SkinData[unlockSkinID].FileName_UI);
                    });
                }, () =>
                {
                    UIManager.Instance.CloseUIWindow<ShowNewComment>();
                });
            }
        }
        #endregion
    }
}
