/*
 * State for the playing part of a single round. On entry it opens the in-game view, resets the
 * slider, starts the music, hooks the player's score event to push the eaten share, and starts a
 * timer that broadcasts the play-to-end message. Each update sends the timer's remaining time to
 * the countdown display, and on exit the display is set to "00:00".
 */
using DalneNor.Base;
using DalneNor.FSMMachine;
using DalneNor.Messenger;
using DalneNor.Timer;
using DalneNor.Utility;
using BlackHole.Managers;
using BlackHole.Player;
using QFramework;
using UnityEngine;
using UnityEngine.Events;

public class SinglePlayState : State
{
    /// <summary>
    /// Play time passed to the timer task.
    /// </summary>
    int endCount = 300;
    HoleData playerData;
    public TimeTask m_TimeTask;

    public SinglePlayState(string name) : base(name)
    {
    }

    public override void EnterCallback(IState prev)
    {
        base.EnterCallback(prev);

        UIManager.Instance.OpenUIWindow<OneSelfView>();
        GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGESLIDERVALUE", 0.0f);

        StartGame();
    }

    void StartGame()
    {
        MonoSingleton<SoundManager>.Instance.PlaySfx(SoundManager.HDDZZ_AudioSourceType.BgMusic, SoundManager.Clips.MusicSingleMode.ToString(), true);
        playerData = GameObject.Find("Player").GetComponent<BlackHoleCtrl>().HoleData;
        // Sends the player's total over the scene total as the slider value, with no snapping of
        // near-one values.
        playerData.AddScoreEvent += (score, levelScore, totalScore) => {
            GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGESLIDERVALUE", (float)totalScore / Singleton<HDDZZ_DataManager>.Instance.SceneObjsScorCount);
        };
        m_TimeTask = TimerTaskManager.CreateTimeTask("PlayerCountDown",
            new UnityAction(() => {
                Messenger.Broadcast("SINGLE_PLAY_TO_END");
            }), endCount, 1, true);
    }

    public override void UpdateCallback(float deltaTime)
    {
        base.UpdateCallback(deltaTime);
        // Runs every frame, so the display follows the timer task created in StartGame, which must
        // exist before the first update.
        GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGEGAMECUTDOWN", TimeUtility.GetMS(m_TimeTask.GetLeftTime()));
    }

    public override void ExitCallback(IState next)
    {
        base.ExitCallback(next);
        GarvedexGameKernel.Get<AppFacade>().SendNotification("CHANGEGAMECUTDOWN", "00:00");
    }
}
