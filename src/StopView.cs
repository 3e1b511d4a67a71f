/*
 * Pause window with main, continue and replay buttons. Opening sets Time.timeScale to 0, which
 * halts time-scaled updates, and closing sets it back to 1 whatever it was before. Handlers come
 * from outside through SetEvent and are cleared on close, so they must be set again after each
 * open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DalneNor.Base;

public class StopView : UIWindowBase
{
    public Button MainBtn;
    public Button ContinueBtn;
    public Button ReplayBtn;
    StopViewMediator m_StopViewMediator;
    public override void OnInit()
    {
        m_StopViewMediator = new StopViewMediator(typeof(StopViewMediator).Name, this);
        MainBtn = transform.Find("bg/MainBtn").GetComponent<Button>();
        ContinueBtn = transform.Find("bg/ContinueBtn").GetComponent<Button>();
        ReplayBtn = transform.Find("bg/ReplayBtn").GetComponent<Button>();
    }
    public override void OnOpen()
    {
        Time.timeScale = 0;
        GarvedexGameKernel.Get<AppFacade>().RegisterMediator(m_StopViewMediator);
    }

    public void SetEvent(UnityAction mainEvent, UnityAction continueEvent, UnityAction replayEvent)
    {
        // Listeners accumulate: calling SetEvent twice during one opening makes each click run
        // both sets of handlers.
        MainBtn.onClick.AddListener(mainEvent);
        ContinueBtn.onClick.AddListener(continueEvent);
        ReplayBtn.onClick.AddListener(replayEvent);
    }

    public override void OnClose()
    {
        Time.timeScale = 1;
        GarvedexGameKernel.Get<AppFacade>().RemoveMediator(typeof(StopViewMediator).Name);
        MainBtn.onClick.RemoveAllListeners();
        ContinueBtn.onClick.RemoveAllListeners();
        ReplayBtn.onClick.RemoveAllListeners();
    }
}
