/*
 * Shows a countdown number and a message that names what swallowed the player. OnOpen registers
 * the mediator and two commands on the shared AppFacade, and OnClose removes them. CHANGETIME
 * notifications with an int body and CHANGENAME notifications with a string body reach the labels,
 * through the nested commands and the mediator, only while the window is open.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;
using DalneNor.Base;

public class ResumeView : UIWindowBase
{
    public const string CHANGETIME = "CHANGETIME";
    public const string CHANGENAME = "CHANGENAME";
    public Text time;
    public Text tip;
    ResumeViewMediator m_ResumeViewMediator;
    public override void OnInit()
    {
        m_ResumeViewMediator = new ResumeViewMediator(typeof(ResumeViewMediator).Name, this);
        time = transform.Find("time").GetComponent<Text>();
        tip = transform.Find("tip").GetComponent<Text>();
    }
    public override void OnOpen()
    {

        GarvedexGameKernel.Get<AppFacade>().RegisterMediator(m_ResumeViewMediator);
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(CHANGETIME, () => { return new ChangeCutDownCommand(); });
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(CHANGENAME, () => { return new ChangeNameCommand(); });
    }
    /// <summary>
    /// Writes the integer as plain text; for example 3 shows "3".
    /// </summary>
    public void ChangeCutDown(int value)
    {
        time.text = value + "";
    }
    public void EatNameChange(string value)
    {
        // The name is wrapped in a rich-text colour tag so it stands out in the tip; the tag only
        // renders if rich text is enabled on that Text.
        tip.text = "被<color=#fada32>" + value + "</color>吞了o(╥﹏╥)o";
    }
    public override void OnClose()
    {
        GarvedexGameKernel.Get<AppFacade>().RemoveMediator(typeof(ResumeViewMediator).Name);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(CHANGETIME);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(CHANGENAME);
    }
    public class ChangeCutDownCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            ResumeViewMediator mediator = (ResumeViewMediator)GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(ResumeViewMediator).Name);
            // Body must be a boxed int; the mediator exists only between OnOpen and OnClose.
            mediator.ChangeCutDown((int)Notification.Body);
        }
    }
    public class ChangeNameCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            ResumeViewMediator mediator = (ResumeViewMediator)GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(ResumeViewMediator).Name);
            // Body is cast to string, so a body of any other type throws.
            mediator.EatNameChange((string)Notification.Body);
        }
    }
}
