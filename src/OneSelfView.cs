/*
 * Runs the single-player HUD: a progress slider with percent text, a countdown text and a stop
 * button. OnOpen registers the mediator and two commands, so notifications named CHANGEGAMECUTDOWN
 * and CHANGESLIDERVALUE reach ChangeGameCutDown and ChangeSliderValue through the mediator.
 * OnClose removes them again. The stop button plays a pause ad and opens StopView with three
 * actions for it.
 */
using welvabex;
using DalneNor.Base;
using UnityEngine;
using UnityEngine.UI;
using BlackHole.Managers;

public class OneSelfView : UIWindowBase
{
    public const string CHANGEGAMECUTDOWN = "CHANGEGAMECUTDOWN";
    public const string CHANGESLIDERVALUE = "CHANGESLIDERVALUE";
    
    public Slider Slider;
    public Text OneSeldValue;
    public Text Time;
    public Button Stop;
    
    private OneSelfViewMediator m_OneSelfViewMediator;
    public override void OnInit()
    {
        m_OneSelfViewMediator  = new OneSelfViewMediator(typeof(OneSelfViewMediator).Name, this);
        Slider                 = transform.Find("Slider").GetComponent<Slider>();
        Time                   = transform.Find("timeCase/Time").GetComponent<Text>();
        Stop                   = transform.Find("Stop").GetComponent<Button>();
        OneSeldValue           = transform.Find("Slider/SliderValue").GetComponent<Text>();
    }

    public override void OnOpen()
    {
        //register mediator
        GarvedexGameKernel.Get<AppFacade>().RegisterMediator(m_OneSelfViewMediator);
        
        //registe command
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(CHANGEGAMECUTDOWN, () => { return new ChangeGameCutDownCommand(); });
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(CHANGESLIDERVALUE, () => { return new ChangeSLiderValueCommand(); });
        
        this.Stop.onClick.AddListener(StopBtnEvent);
    }

    public void ChangeGameCutDown(string value)
    {
        Time.text = value;
    }
    
    public void ChangeSliderValue(float value)
    {
        Slider.value = value;
        // Shows the value as a percent with two decimals: 0.4567 gives "45.67%".
        OneSeldValue.text = (value*100).ToString("0.00") + '%';
    }
    
    private void StopBtnEvent()
    {
        // Only a successfully opened ad is counted under the "ad_person_pause" analytics event.
        welvabex.OpenAdResultCallback cb = delegate(bool isSuccess)
        {
            if (isSuccess)
            {
                LyAnalytics.eventNum("ad_person_pause");
            }
        };
        LyAds.openAd("pause", cb);
        // StopView opens right away, without waiting for the ad callback.
        UIManager.Instance.OpenUIWindow<StopView>();
        StopViewMediator mediator = (StopViewMediator) GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(StopViewMediator).Name);
        // SetEvent takes three actions in this order: go back to the main view, close only
        // StopView, and restart the single-player level with fresh round data. The first and third
        // also close this view.
        mediator.SetEvent(() =>
        {
            SceneChangeManager.Instance.BackToMainView();
            UIManager.Instance.CloseUIWindow<StopView>();
            UIManager.Instance.CloseUIWindow<OneSelfView>();
        },()=>{
            UIManager.Instance.CloseUIWindow<StopView>();
        },()=>{
            SceneChangeManager.Instance.ReloadLevel(SceneType.Single);
            GameController.Instance.OnRestartGame();
            HDDZZ_DataManager.Instance.ResetRoundData();
            UIManager.Instance.CloseUIWindow<StopView>();
            UIManager.Instance.CloseUIWindow<OneSelfView>();
        });
       
    }

    public override void OnClose()
    {
        //remove mediator
        GarvedexGameKernel.Get<AppFacade>().RemoveMediator(typeof(OneSelfViewMediator).Name);
        
        //remove command
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(CHANGEGAMECUTDOWN);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(CHANGESLIDERVALUE);
        
        this.Stop.onClick.RemoveAllListeners();
    }
    
    public class ChangeGameCutDownCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            OneSelfViewMediator mediator =
                (OneSelfViewMediator)GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(OneSelfViewMediator).Name);

            // Body must be a string; any other type makes the cast throw InvalidCastException.
            mediator.ChangeGameCutDown((string) Notification.Body);
        }
    }
    
    public class ChangeSLiderValueCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            OneSelfViewMediator mediator =
                (OneSelfViewMediator)GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(OneSelfViewMediator).Name);

            // Body must be a boxed float; a double or int body fails to unbox.
            mediator.ChangeSliderValue((float) Notification.Body);
        }
    }
}
