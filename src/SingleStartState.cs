/*
 * State for the pre-game countdown. On entry it starts the game, spawns the player, refreshes
 * environment lighting, opens the start page and creates a timer that broadcasts the start-to-play
 * message. While active it sends the remaining whole seconds each frame, and on exit it closes the
 * start page.
 */
using DalneNor.Base;
using DalneNor.FSMMachine;
using DalneNor.Messenger;
using DalneNor.Timer;
using DalneNor.Utility;
using BlackHole.Managers;
using QFramework;
using UnityEngine;
using UnityEngine.Events;

public class SingleStartState : State
{
    int startCount = 3;
    public TimeTask m_StartCountDown;

    public SingleStartState(string name) : base(name)
    {
    }

    public override void EnterCallback(IState prev)
    {
        base.EnterCallback(prev);
        
        Singleton<GameController>.Instance.OnPlayGame();
        Singleton<GameController>.Instance.SpawnPlayer(SceneType.Single);
        DynamicGI.UpdateEnvironment();
        UIManager.Instance.OpenUIWindow<StartGameView>();
        StartCountDown();
    }

    void StartCountDown()
    {

        m_StartCountDown = TimerTaskManager.CreateTimeTask("CountDown",
            new UnityAction(() => {
                Messenger.Broadcast("SINGLE_START_TO_PLAY");
            }),startCount,1,true);
        MonoSingleton<SoundManager>.Instance.PlaySfx(SoundManager.HDDZZ_AudioSourceType.SFX_Effects_1, SoundManager.Clips.Sfx3sCountDown.ToString(), false);
    }

    public override void UpdateCallback(float deltaTime)
    {
        base.UpdateCallback(deltaTime);
        // GetLeftTime is divided by 1000 here, so it is read as milliseconds: 2500 shows as 2.
        GarvedexGameKernel.Get<AppFacade>().SendNotification("CUTDOWN", (int)(m_StartCountDown.GetLeftTime() / 1000));
    }

    public override void ExitCallback(IState next)
    {
        base.ExitCallback(next);
        UIManager.Instance.CloseUIWindow<StartGameView>();
    }
}
