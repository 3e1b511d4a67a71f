/*
 * Prepares a classic game. On entry it starts play, spawns the player, shows the start view and
 * refreshes environment lighting. It then starts a startCount timer that broadcasts
 * CLASSIC_START_TO_PLAY. Each update sends the remaining time as whole units, and leaving the
 * state closes the start view.
 */
using BlackHole.Managers;
using DalneNor.Base;
using DalneNor.FSMMachine;
using DalneNor.Messenger;
using DalneNor.Timer;
using QFramework;
using UnityEngine;


/// <summary>
/// 经典模式 准备状态
/// </summary>
public class ClassicStartState : State
{
    public TimeTask m_StartCountDown;
    private int startCount = 3;

    public ClassicStartState(string name) : base(name)
    { }

    public override void EnterCallback(IState prev)
    {
        base.EnterCallback(prev);

        Singleton<GameController>.Instance.OnPlayGame();
        Singleton<GameController>.Instance.SpawnPlayer(BlackHole.Managers.SceneType.Classic);
        UIManager.Instance.OpenUIWindow<StartGameView>();

        DynamicGI.UpdateEnvironment();
        StartCountDown();
    }

    private void StartCountDown()
    {
        m_StartCountDown = TimerTaskManager.CreateTimeTask("CountDown", () =>
        {
            // ClassicModeCtrl listens for this event to move to the play state.
            Messenger.Broadcast("CLASSIC_START_TO_PLAY");
        }, startCount);
        MonoSingleton<SoundManager>.Instance.PlaySfx(SoundManager.HDDZZ_AudioSourceType.SFX_Effects_1, SoundManager.Clips.Sfx3sCountDown.ToString(), false);
    }

    public override void UpdateCallback(float deltaTime)
    {
        base.UpdateCallback(deltaTime);
        // GetLeftTime is divided by 1000 and truncated, so 2500 shows as 2 and the last fraction
        // shows as 0.
        GarvedexGameKernel.Get<AppFacade>().SendNotification("CUTDOWN", (int)(m_StartCountDown.GetLeftTime() / 1000));

    }

    public override void ExitCallback(IState next)
    {
        base.ExitCallback(next);
        UIManager.Instance.CloseUIWindow<StartGameView>();
    }
}
