/*
 * Drives single mode with a three-state machine: start, play and end. Messenger broadcasts set
 * public flags, each transition checks its flag, and Update advances the machine every frame with
 * the frame time. The start state's countdown broadcasts the start-to-play message, and the play
 * state's timer broadcasts play-to-end.
 */
using UnityEngine;
using DalneNor.Messenger;
using DalneNor.Utility;
using DalneNor.Timer;
using DalneNor.FSMMachine;

public class SingleModeCtrl : MonoBehaviour {
    StateMachine m_StateMachine;

    public State m_LoadingState;
    SingleStartState m_SingleStartState;
    SinglePlayState m_SinglePlayState;
    SingleEndState m_SingleEndState;

    Transition m_LoadingToStart;
    Transition m_StartToPlay;
    Transition m_PlayToEnd;

    public bool StartToPlay = false;
    public bool PlayToEnd = false;

	void Start () {
        // The listeners must be added before the states run, since their timers raise these
        // messages.
        Messenger.AddListener("SINGLE_START_TO_PLAY", ChangeStartToPlay);
        Messenger.AddListener("SINGLE_PLAY_TO_END", ChangePlayToEnd);
        m_SingleStartState = new SingleStartState("StartState");
        m_SinglePlayState = new SinglePlayState("PlayState");
        m_SingleEndState = new SingleEndState("EndState");

        // The machine begins in the start state.
        m_StateMachine = new StateMachine("SingleMode", m_SingleStartState);
        m_StateMachine.AddState(m_SingleStartState);
        m_StateMachine.AddState(m_SinglePlayState);
        m_StateMachine.AddState(m_SingleEndState);

        m_StartToPlay = new Transition("StartToPlay", m_SingleStartState, m_SinglePlayState);
        // The move to play happens on the first update after ChangeStartToPlay sets the flag.
        m_StartToPlay.OnCheck += delegate () { return StartToPlay; };
        m_PlayToEnd = new Transition("PlayToEnd", m_SinglePlayState, m_SingleEndState);
        m_PlayToEnd.OnCheck += delegate () { return PlayToEnd; };
        m_SingleStartState.AddTransition(m_StartToPlay);
        m_SinglePlayState.AddTransition(m_PlayToEnd);

        // The start state's setup is invoked directly here, with itself as the previous state.
        m_SingleStartState.EnterCallback(m_SingleStartState);
    }

    void Update () {
        m_StateMachine.UpdateCallback(Time.deltaTime);
    }

    public void ChangeStartToPlay()
    {
        StartToPlay = true;
    }
    public void ChangePlayToEnd()
    {
        PlayToEnd = true;
    }
}

/// <summary>
/// Empty state; the machine starts in SingleStartState, which holds the countdown logic.
/// </summary>
public class SingleStateCtrl : State
{
    public SingleStateCtrl(string name) : base(name)
    {
    }
}
