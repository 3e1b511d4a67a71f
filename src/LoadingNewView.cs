/*
 * Shows loading progress as a slider and a percent text. While open, the view registers its
 * mediator and a command under LOADING_PROGRESS. Any notification with that name runs
 * ChangLoadingProgrssCommand, which finds the mediator by name and forwards the float body to
 * ChangeLoadingProgress. OnClose removes both again.
 */
using BlackHole.Managers;
using DalneNor.Base;
using welvabex;
using UnityEngine;
using UnityEngine.UI;

public class LoadingNewView : UIWindowBase
{
    public const string LOADING_PROGRESS = "LOADINGP_ROGRESS";
    public Text persent_Text;
    public Slider LoadingProgress;
    
    //   /$$   /$$           /$$ /$$
    //  | $$  | $$          | $$|__/
    //  | $$  | $$  /$$$$$$ | $$ /$$  /$$$$$$  /$$$$$$$   /$$$$$$$
    //  | $$  | $$ /$$__  $$| $$| $$ |____  $$| $$__  $$ /$$_____/
    //  | $$  | $$| $$  \ $$| $$| $$  /$$$$$$$| $$  \ $$|  $$$$$$
    //  | $$  | $$| $$  | $$| $$| $$ /$$__  $$| $$  | $$ \____  $$
    //  |  $$$$$$/|  $$$$$$/| $$| $$|  $$$$$$$| $$  | $$ /$$$$$$$/
    //   \______/  \______/ |__/|__/ \_______/|__/  |__/|_______/
    private LoadingNewViewMediator m_LoadingNewViewMediator;
    public override void OnInit()
    {
        m_LoadingNewViewMediator  = new LoadingNewViewMediator(typeof(LoadingNewViewMediator).Name, this);
        persent_Text              = transform.Find("persent_Text").GetComponent<Text>();
        LoadingProgress           = transform.Find("LoadingSlider_Slider").GetComponent<Slider>();
    }

    public override void OnOpen()
    {
        // Resets to 0 before registering, so each open starts from an empty bar.
        ChangeLoadingProgress(0);
        GarvedexGameKernel.Get<AppFacade>().RegisterMediator(m_LoadingNewViewMediator);
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(LOADING_PROGRESS, () => { return new ChangLoadingProgrssCommand(); });

    }

    public override void OnClose()
    {
        GarvedexGameKernel.Get<AppFacade>().RemoveMediator(typeof(LoadingNewViewMediator).Name);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(LOADING_PROGRESS);
    }
    
    /// <summary>
    /// The value is a fraction: 0.5 sets the slider to 0.5 and the text to "50%".
    /// </summary>
    public void ChangeLoadingProgress(float value)
    {
        LoadingProgress.value = value;
        persent_Text.text = string.Format("{0}%",value*100);
    }

    public class ChangLoadingProgrssCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            LoadingNewViewMediator mediator =
                (LoadingNewViewMediator)GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(LoadingNewViewMediator).Name);

            // Body must be a boxed float; unboxing a double or int body throws
            // InvalidCastException.
            mediator.ChangeLoadingProgress((float)Notification.Body);
        }
    }
    
}
