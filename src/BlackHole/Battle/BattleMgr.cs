/*
 * Runs one Battle round and reports it to the UI through AppFacade notifications. OnEnable starts
 * the round, a coroutine counts 3, 2, 1 a second apart and then sets playing, and from then on
 * Update watches how many holes are left and the player's kills. The round ends once, through
 * EndRound, either in Update when the player is the last hole on the field or through PlayerDead;
 * the shared over flag stops Update and keeps the countdown from opening the play view after the
 * end.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BlackHole.Managers;
using BlackHole.Player;
using BlackHole.Tools;
using DalneNor.Base;
using QFramework;
using UnityEngine;

namespace BlackHole.Battle
{
    /// <summary>
    /// Runs a Battle round: the holes spawn, a 3-second countdown, then the last hole on the field wins. Holes
    /// out of the round are hidden with their collider off. The player wins when no other hole is left, and
    /// loses through PlayerDead (no revive left, or the video revive refused).
    /// </summary>
    public class BattleMgr : MonoBehaviour
    {
        private int startCount = 3;
        private List<BlackHoleCtrl> holes;
        private bool playing;
        private bool over;
        /// <summary>
        /// -1 never equals a real count, so the first playing frame always sends both the
        /// holes-left and kill numbers.
        /// </summary>
        private int shownLeft = -1;
        private int shownKill = -1;

        private void OnEnable()
        {
            // The round starts only in the Start or Playing state; enabled in any other state,
            // playing stays false and Update does nothing.
            if (Singleton<GameController>.Instance.CurGameState == GameController.GameState.Start
             || Singleton<GameController>.Instance.CurGameState == GameController.GameState.Playing)
            {
                Singleton<GameController>.Instance.OnPlayGame();
                Singleton<GameController>.Instance.SpawnPlayer(SceneType.Battle);
                // A copy of the round's players taken now; the field count and the ranks are
                // measured over this list.
                holes = new List<BlackHoleCtrl>(BattleRankData.SingleRoundPlayers);
                LocalDataMgr localData = GarvedexGameKernel.Get<LocalDataMgr>();
                localData.BattleTypeCount = localData.BattleTypeCount + 1;
                UIManager.Instance.OpenUIWindow<StartGameView>();
                StartCoroutine(CountDownStart());
                MonoSingleton<SoundManager>.Instance.PlaySfx(SoundManager.HDDZZ_AudioSourceType.BgMusic, SoundManager.Clips.Sfx3sCountDown.ToString(), false);
            }
        }

        private IEnumerator CountDownStart()
        {
            for (int countTime = startCount; countTime > 0; countTime--)
            {
                // Sends CUTDOWN with 3, then 2, then 1, one second apart.
                GarvedexGameKernel.Get<AppFacade>().SendNotification("CUTDOWN", countTime);
                yield return new WaitForSeconds(1);
            }
            UIManager.Instance.CloseUIWindow<StartGameView>();
            // If PlayerDead ended the round during the countdown, the play view and round music
            // are not started.
            if (over) yield break;
            UIManager.Instance.OpenUIWindow<BattlePlayView>();
            MonoSingleton<SoundManager>.Instance.PlaySfx(SoundManager.HDDZZ_AudioSourceType.BgMusic, SoundManager.Clips.MusicSingleMode.ToString(), true);
            playing = true;
        }

        private static bool OnField(BlackHoleCtrl hole)
        {
            // On the field means not Dead (Invincible counts) and with the collider on the child
            // SizeScaler enabled.
            return hole.BlackHoleState != BlackHoleState.Dead && hole.transform.Find("SizeScaler").GetComponent<SphereCollider>().enabled;
        }

        private void Update()
        {
            if (!playing || over) return;
            int left = holes.Count(OnField);
            if (left != shownLeft)
            {
                shownLeft = left;
                GarvedexGameKernel.Get<AppFacade>().SendNotification(BattlePlayView.CHANGELASTHOLE, left);
            }
            if (BattleRankData.PlayerKill != shownKill)
            {
                shownKill = BattleRankData.PlayerKill;
                GarvedexGameKernel.Get<AppFacade>().SendNotification(BattlePlayView.CHANGEPLAYERKILL, shownKill);
            }
            BlackHoleCtrl player = GarvedexGameKernel.Get<LocalDataMgr>().myPlayerCtrl;
            // The player wins when it is the only hole left on the field; EndRound sets over, so
            // this branch runs once.
            if (left == 1 && OnField(player))
            {
                GarvedexGameKernel.Get<LocalDataMgr>().BattleWinCount += 1;
                int points = EndRound(1);
                UIManager.Instance.OpenUIWindow<BattleWinEndView>();
                GarvedexGameKernel.Get<AppFacade>().SendNotification(BattleWinEndView.CHANGEPLAYERRANK, 1);
                GarvedexGameKernel.Get<AppFacade>().SendNotification(BattleWinEndView.CHANGEPLAYEREXP, points);
                Singleton<GameController>.Instance.CheckSkinUnlock();
            }
        }

        /// <summary>The player is out: ranked after the holes still on the field.</summary>
        public void PlayerDead()
        {
            if (over) return;
            // Rank is the holes still on the field plus one: with four holes on the field the
            // player is ranked 5.
            int rank = holes.Count(OnField) + 1;
            int points = EndRound(rank);
            UIManager.Instance.OpenUIWindow<BattleFailEndView>();
            GarvedexGameKernel.Get<AppFacade>().SendNotification(BattleFailEndView.CHANGEPLAYERRANK, rank);
            GarvedexGameKernel.Get<AppFacade>().SendNotification(BattleFailEndView.CHANGEPLAYEREXP, points);
            GarvedexGameKernel.Get<AppFacade>().SendNotification(BattleFailEndView.CHANGEKILLNAME, BattleRankData.KillName);
            Singleton<GameController>.Instance.CheckSkinUnlock();
        }

        /// <summary>Ends the round at the rank: its points from the settlement table join the leaderboard score.</summary>
        private int EndRound(int rank)
        {
            over = true;
            Singleton<GameController>.Instance.OnGameEnd();
            GarvedexGameKernel.Get<LocalDataMgr>().RoundRankIdx = rank;
            // The round's points come from the settlement row keyed by the rank as text, e.g. "1"
            // for a win.
            int points = JsonTools.LoadJsonData<GameSettlement_Survival>(rank.ToString()).Integral;
            int total = points;
            // The submitted score is these points plus the stored self rank score when there is
            // one; only the round's points are returned for the end view.
            if (!string.IsNullOrEmpty(BlackHole.Global.GameRank.getSelfRankScore()))
            {
                total += int.Parse(BlackHole.Global.GameRank.getSelfRankScore());
            }
            BlackHole.Global.GameRank.SubmitRankScore(total.ToString(), retcode => { });
            return points;
        }
    }
}
