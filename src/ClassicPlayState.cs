/*
 * Runs the timed play phase of the personal classic game. On entry it opens the in-game view,
 * resets the progress slider to zero and starts the music. It also subscribes to the player's
 * score event, so the slider tracks total score as a fraction of all scene object score. A timer
 * task broadcasts CLASSIC_PLAY_TO_END when endCount runs out. Each update sends the time left,
 * formatted by TimeUtility.GetMS, and exit sends a final "00:00".
 */
using BlackHole.Player;
using DalneNor.FSMMachine;
using DalneNor.Messenger;
using DalneNor.Timer;
using DalneNor.Utility;
using System.Collections.Generic;
using UnityEngine;

using BlackHole.Managers;
using DalneNor.Base;
using QFramework;

/// <summary>
/// 经典模式 进行中
/// </summary>
public class ClassicPlayState : State
{
    private List<HoleData> holeDatas;
    private List<PlayerRankData> rankDatas;

    private HoleData playerData;
    public TimeTask m_TimeTask;
    /// <summary>
    /// Length passed to the play timer task.
    /// </summary>
    private int endCount = 300;

    public ClassicPlayState(string name) : base(name)
    {

    }

    public override void EnterCallback(IState prev)
    {
        base.EnterCallback(prev);
        if (rankDatas == null)
        {
            rankDatas = new List<PlayerRankData>();
        }

        if (holeDatas == null)
        {
            holeDatas = new List<HoleData>();
        }

        UIManager.Instance.OpenUIWindow<OneSelfView>();
        GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGESLIDERVALUE", 0f);

        StartGame();
    }

    private void StartGame()
    {
        MonoSingleton<SoundManager>.Instance.PlaySfx(SoundManager.HDDZZ_AudioSourceType.BgMusic, SoundManager.Clips.MusicSingleMode.ToString(), true);

        #region 设置玩家属性
        playerData = GameObject.Find("Player").GetComponent<BlackHoleCtrl>().HoleData;
        playerData.AddScoreEvent += (score, levelScore, totalScore) =>
        {
            // Example: totalScore 600 out of 1200 sends 0.5; the cast keeps the division in
            // floating point.
            GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGESLIDERVALUE", (float)totalScore / Singleton<HDDZZ_DataManager>.Instance.SceneObjsScorCount);
        };
        #endregion

        m_TimeTask = TimerTaskManager.CreateTimeTask("PlayerCountDown", () =>
        {
            Debug.Log("游戏倒计时结束");
            // ClassicModeCtrl listens for this event to move to the end state.
            Messenger.Broadcast("CLASSIC_PLAY_TO_END");
        }, endCount);
    }

    public override void UpdateCallback(float deltaTime)
    {
        base.UpdateCallback(deltaTime);

        GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGEGAMECUTDOWN", TimeUtility.GetMS(m_TimeTask.GetLeftTime()));
    }

    public override void ExitCallback(IState next)
    {
        base.ExitCallback(next);

        GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGEGAMECUTDOWN", "00:00");
    }
}
