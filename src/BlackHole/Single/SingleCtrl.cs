/*
 * Runs a single-mode round as coroutines on one component. Enabling it during the Start or Playing
 * state spawns the player, shows the start page and counts down three seconds. StartGame then
 * switches pages, hooks the player's score event to update the eaten-share slider and counts down
 * the play time. When that reaches zero, GameOver shows results, turns the eaten share into
 * experience points, submits the cumulative rank score, clears round data and checks skin unlocks.
 * SingleStartState, SinglePlayState and SingleEndState carry out the same sequence as states.
 */
using DalneNor.Base;
using DalneNor.Timer;
using DalneNor.Utility;
using QFramework;
using welvabex;
using BlackHole.Managers;
using BlackHole.Player;
using BlackHole.Tools;
using BlackHole.Global;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine.Events;
using UnityEngine;

namespace BlackHole.Single
{
    public class SingleCtrl : MonoBehaviour
    {
        /// <summary>
        /// Seconds shown in the pre-game countdown.
        /// </summary>
        private int startCount = 3;
        /// <summary>
        /// Play time in seconds; counted down in place and set again when each round's timer
        /// starts.
        /// </summary>
        private int endCount = 300;
        HoleData playerData;

        private void OnEnable()
        {
            if (Singleton<GameController>.Instance.CurGameState == GameController.GameState.Start
             || Singleton<GameController>.Instance.CurGameState == GameController.GameState.Playing)
            {//start first time or start after show ad
                //Behaviors here need to initialize every time when enter the scene
                Singleton<GameController>.Instance.OnPlayGame();
                Singleton<GameController>.Instance.SpawnPlayer(SceneType.Single);
                DynamicGI.UpdateEnvironment();
                OpenGamePage();
                StartCountDown();
            }
        }

        private void StartCountDown()
        {
            // The sound starts at the same moment as the first countdown number.
            StartCoroutine(CountDownStart(startCount));
            MonoSingleton<SoundManager>.Instance.PlaySfx(SoundManager.HDDZZ_AudioSourceType.BgMusic, SoundManager.Clips.Sfx3sCountDown.ToString(), false);
        }

        private IEnumerator CountDownStart(int countTime)
        {
            // With 3 it sends 3, 2 and 1, one second apart, and starts the game one second after
            // the last.
            while (countTime > 0)
            {
                GarvedexGameKernel.Get<AppFacade>().SendNotification("CUTDOWN", countTime);
                countTime -= 1;
                yield return new WaitForSeconds(1);
            }
            StartGame();
        }

        private void StartGame()
        {
            CloseGamePage();
            MonoSingleton<SoundManager>.Instance.PlaySfx(SoundManager.HDDZZ_AudioSourceType.BgMusic, SoundManager.Clips.MusicSingleMode.ToString(), true);
            // Needs a GameObject named "Player" carrying BlackHoleCtrl, which SpawnPlayer
            // provides.
            playerData = GameObject.Find("Player").GetComponent<BlackHoleCtrl>().HoleData;
            // The share is the running total score over the scene's registered total.
            playerData.AddScoreEvent += (score, levelScore, totalScore) => {
                float sliderValue = (float)totalScore / Singleton<HDDZZ_DataManager>.Instance.SceneObjsScorCount;
                // Values just below one are snapped to one so rounding does not stop the slider
                // short of full; e.g. 450 of 500 gives 0.9 and stays as is.
                if (sliderValue >= 0.9999f)
                {
                    sliderValue = 1.0f;
                }
                GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGESLIDERVALUE", sliderValue);
            };
            // Reset here so each round gets the full 300 seconds.
            endCount = 300;
            StartCoroutine(CountDownGaming());
        }

        private void OpenGamePage()
        {
            UIManager.Instance.OpenUIWindow<StartGameView>();
        }

        private void CloseGamePage()
        {
            UIManager.Instance.CloseUIWindow<StartGameView>();
            UIManager.Instance.OpenUIWindow<OneSelfView>();
            // Starts the slider empty for the new round.
            GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGESLIDERVALUE", 0.0f);
        }

        private IEnumerator CountDownGaming()
        {
            while (endCount > 0)
            {
                int min = endCount / 60;
                // Example: 125 gives min 2 and sec 5, and the digit pairs make "02:05". The first
                // tick of 300 shows "05:00" and the last shows "00:01".
                int sec = endCount - min * 60;
                string secStr = string.Format("{0}{1}", sec / 10, sec % 10);
                string minStr = string.Format("{0}{1}", min / 10, min % 10);
                string timeValue = string.Format("{0}:{1}", minStr, secStr);
                GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGEGAMECUTDOWN", timeValue);
                endCount -= 1;
                yield return new WaitForSeconds(1);
            }
            GameOver();
        }

        private void GameOver()
        {
            LyAds.openAd("hd_finish", delegate (bool isSuccess) {
                if (isSuccess)
                {
                    LyAnalytics.eventNum("ad_person_finish");
                }
            });
            Singleton<GameController>.Instance.OnGameEnd();
            // Shows the zero time, which the countdown loop itself never sends.
            GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGEGAMECUTDOWN", "00:00");
            
            //Write Results
            UIManager.Instance.OpenUIWindow<PersonalNewView>();
            HoleData data = GameObject.Find("Player").GetComponent<BlackHoleCtrl>().HoleData;
            // A zero scene total gives infinity or NaN.
            float sliderValue = data.CurrentScore_Total / (float)Singleton<HDDZZ_DataManager>.Instance.SceneObjsScorCount;
            
            //Save Results
            if (sliderValue >= 0.9999f)
            {
                sliderValue = 1.0f;
            }
            // Stored as the round's eaten share, from 0 to 1 for a normal score.
            GarvedexGameKernel.Get<LocalDataMgr>().RoundEatPercent = sliderValue;
            GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGESLIDER", sliderValue);
            GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGESLIDERVALUE", 0.0f);

            //Get Exp
            int getExpPoints = GetRoundExp(sliderValue);
            GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGRCARD", getExpPoints);
            // The rank score is cumulative: this round's points are added to the existing self
            // score before submitting. int.Parse throws if the stored text is not a whole number.
            if (string.IsNullOrEmpty(BlackHole.Global.GameRank.getSelfRankScore()) == false)
            {
                getExpPoints += int.Parse(BlackHole.Global.GameRank.getSelfRankScore());
            }
            BlackHole.Global.GameRank.SubmitRankScore(getExpPoints + "", (retcode) => { 
            }); //排行榜数值提交
            
            //Clear Data
            Singleton<HDDZZ_DataManager>.Instance.ResetRoundData();
            
            //Check Skin unlock
            Singleton<GameController>.Instance.CheckSkinUnlock();
        }

        private int GetRoundExp(float sliderValue)
        {
            Dictionary<string, GameSettlement_Single> settlementSingleMode = JsonTools.LoadAllJsonData<GameSettlement_Single>();
            int points = 0;
            List<GameSettlement_Single> settlementSingleModeList = settlementSingleMode.Values.ToList();
            for (int i = 0; i < settlementSingleModeList.Count; i++)
            {
                // The first entry, in the order the dictionary yields its values, whose Percent is
                // at or below the share as a percentage wins. Example: a share of 0.75 is 75; with
                // rows of 90, 70 and 50 in that order, 90 is skipped and the 70 row's Integral is
                // returned. If no row matches, the result is 0.
                if (settlementSingleModeList[i].Percent <= sliderValue * 100)
                {
                    points = settlementSingleModeList[i].Integral;
                    break;
                }
            }
            return points;
        }
    }
}
