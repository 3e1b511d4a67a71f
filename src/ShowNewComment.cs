/*
 * Two-button prompt whose actions are supplied at runtime through SetEvent. OnOpen re-enables both
 * buttons and registers the mediator. OnClose removes the mediator and clears the buttons'
 * listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using DalneNor.Base;
using UnityEngine.Events;

public class ShowNewComment : UIWindowBase
{
    ShowNewCommentMediator m_ShowNewCommentMediator;
    public Button Go;
    public Button No;
    public override void OnInit()
    {
        m_ShowNewCommentMediator =new ShowNewCommentMediator(typeof(ShowNewCommentMediator).Name,this);
        Go = transform.Find("Go").GetComponent<Button>();
        No = transform.Find("No").GetComponent<Button>();
    }
    public override void OnOpen()
    {
        GarvedexGameKernel.Get<AppFacade>().RegisterMediator(m_ShowNewCommentMediator);
        Go.interactable = true;
        No.interactable = true;
    }
    public void SetEvent(UnityAction goEvent, UnityAction noEvent)
    {
        // Each button runs its action and then disables itself, so it fires once until the next
        // OnOpen; if the action throws, the button stays enabled. Every SetEvent call adds another
        // pair of listeners, and OnClose is the only place that clears them.
        Go.onClick.AddListener(delegate () { goEvent(); Go.interactable = false; });
        No.onClick.AddListener(delegate () { noEvent(); No.interactable = false; });
    }
    public override void OnClose()
    {
        GarvedexGameKernel.Get<AppFacade>().RemoveMediator(typeof(ShowNewCommentMediator).Name);
        Go.onClick.RemoveAllListeners();
        No.onClick.RemoveAllListeners();
    }
}
