/*
 * Hands the pause buttons' handlers to StopView. The view comes from the constructor or, when that
 * is null, is found once at "UIManager/TopBar/StopView" and cached.
 */
using UnityEngine;
using UnityEngine.Events;

public class StopViewMediator : Mediator
{
    StopView m_StopView;
    public StopViewMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        m_StopView = (StopView)viewComponent;
    }
    public void SetEvent(UnityAction mainEvent, UnityAction continueEvent, UnityAction replayEvent)
    {
        if (m_StopView == null)
        {
            m_StopView = GameObject.Find("UIManager").transform.Find("TopBar/StopView").GetComponent<StopView>();
        }
        m_StopView.SetEvent(mainEvent, continueEvent, replayEvent);
    }
}
