/*
 * Shows the start countdown, which begins at "3" each time the window opens. OnOpen registers the
 * mediator and the CUTDOWN command. A CUTDOWN notification with an int body reaches ChangeCutDown
 * through CutDownComman and the mediator. OnClose removes both, so later notifications no longer
 * reach the window.
 */
using UnityEngine;
using UnityEngine.UI;
using DalneNor.Base;

public class StartGameView : UIWindowBase
{
    public const string CUTDOWN = "CUTDOWN";
    StartGameViewMediator m_StartGameViewMediator;
    public Text CutDownText;
    public override void OnInit()
    {
        m_StartGameViewMediator = new StartGameViewMediator(typeof(StartGameViewMediator).Name, this);
        CutDownText = transform.Find("CutDown_Text").GetComponent<Text>();
    }
    public override void OnOpen()
    {
        CutDownText.text = "3";
        GarvedexGameKernel.Get<AppFacade>().RegisterMediator(m_StartGameViewMediator);
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(CUTDOWN, () =>
        {
            return new CutDownComman();
        });
    }

    public void ChangeCutDown(int value)
    {
        CutDownText.text = value.ToString();
    }
    public override void OnClose()
    {
        GarvedexGameKernel.Get<AppFacade>().RemoveMediator(typeof(StartGameViewMediator).Name);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(CUTDOWN);
    }

    public class CutDownComman : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            StartGameViewMediator mediator = GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(StartGameViewMediator).Name) as StartGameViewMediator;
            // The body must be a boxed int, and the mediator must be registered, which it is only
            // while the window is open.
            mediator.ChangCutDown((int)Notification.Body);
        }
    }
}
