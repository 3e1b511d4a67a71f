/*
 * Drives the classic mode through a three-state machine: start, play and end. Messenger events
 * raised by the states set boolean flags, and each transition's check returns its flag, so the
 * machine moves on during the next Update after the event. The listeners are added before the
 * start state is entered, and entering it starts the countdown that raises the first event.
 */
using DalneNor.FSMMachine;
using DalneNor.Messenger;
using UnityEngine;

/// <summary>
/// 经典模式
/// </summary>
public class ClassicModeCtrl : MonoBehaviour
{
    //主状态机
    private StateMachine m_StateMachine;

    public State m_LoadingState;
    private ClassicStartState m_ClassicStartState;
    private ClassicPlayState m_ClassicPlayState;
    private ClassicEndState m_ClassicEndState;

    //过渡
    private Transition m_LoadingToStart;
    private Transition m_StartToPlay;
    private Transition m_PlayToEnd;

    private void Start()
    {
        //注册经典模式状态事件，并附带回调
        Messenger.AddListener("CLASSIC_START_TO_PLAY", ChangeStartToPlay);
        Messenger.AddListener("CLASSIC_PLAY_TO_END", ChangePlayToEnd);

        //启用状态
        m_ClassicStartState = new ClassicStartState("StartState");
        m_ClassicPlayState = new ClassicPlayState("PlayState");
        m_ClassicEndState = new ClassicEndState("EndState");

        #region 状态机

        //状态机
        m_StateMachine = new StateMachine("ClassicMode", m_ClassicStartState);

        m_StateMachine.AddState(m_ClassicStartState);
        m_StateMachine.AddState(m_ClassicPlayState);
        m_StateMachine.AddState(m_ClassicEndState);

        //过渡
        m_StartToPlay = new Transition("StartToPlay", m_ClassicStartState, m_ClassicPlayState);
        m_StartToPlay.OnCheck += () =>
        {
            return StartToPlay;
        };

        m_PlayToEnd = new Transition("PlayToEnd", m_ClassicPlayState, m_ClassicEndState);
        m_PlayToEnd.OnCheck += () =>
        {
            return PlayToEnd;
        };

        m_ClassicStartState.AddTransition(m_StartToPlay);
        m_ClassicPlayState.AddTransition(m_PlayToEnd);

        #endregion

        // The machine is built with the start state, but that state's enter callback is called
        // here by hand, with the state itself passed as prev.
        m_ClassicStartState.EnterCallback(m_ClassicStartState);
    }

    private void Update()
    {
        m_StateMachine.UpdateCallback(Time.deltaTime);
    }

    /// <summary>
    /// Set by the CLASSIC_START_TO_PLAY event and read by the StartToPlay transition check; nothing
    /// here sets it back to false.
    /// </summary>
    public bool StartToPlay;

    public void ChangeStartToPlay()
    {
        StartToPlay = true;
    }

    /// <summary>
    /// Set by the CLASSIC_PLAY_TO_END event and read by the PlayToEnd transition check.
    /// </summary>
    public bool PlayToEnd;

    public void ChangePlayToEnd()
    {
        PlayToEnd = true;
    }
}
