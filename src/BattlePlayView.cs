/*
 * Runs the in-battle HUD: a pause button and two counters, one for opponents eaten and one for
 * black holes left. Opening the window registers its mediator and two commands. Each command
 * passes an int body to the mediator, which rewrites one counter's text. The pause button requests
 * an ad, opens StopView and gives StopView's mediator three callbacks. OnClose removes the
 * listener, the mediator and both commands.
 */
using BlackHole.Managers;
using Glow;
using DalneNor.Base;
using welvabex;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;


public class BattlePlayView : UIWindowBase
{
    /// <summary>
    /// The body sent with either name must be a boxed int, because Execute unboxes it directly.
    /// </summary>
    public const string CHANGEPLAYERKILL = "CHANGEPLAYERKILL";
    public const string CHANGELASTHOLE = "CHANGELASTHOLE";
    public Button Stop;
    public Text kill;
    public Text other;

    private BattlePlayViewMedaitor m_BattlePlayViewMedaitor;

    public override void OnInit()
    {
        // The mediator is created once with this window as its view and registered on every
        // OnOpen.
        m_BattlePlayViewMedaitor = new BattlePlayViewMedaitor(typeof(BattlePlayViewMedaitor).Name, this);
        Stop = transform.Find("Stop").GetComponent<Button>();
        kill = transform.Find("Eat/kill").GetComponent<Text>();
        other = transform.Find("Other/other").GetComponent<Text>();
    }

    public override void OnOpen()
    {
        //注册
        GarvedexGameKernel.Get<AppFacade>().RegisterMediator(m_BattlePlayViewMedaitor);
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(CHANGEPLAYERKILL, () => new ChangePlayerKillCommand());
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(CHANGELASTHOLE, () => new ChangeLastHoleCommand());

        Stop.onClick.AddListener(StopBtnEvent);
    }

    public void StopBtnEvent()
    {
        
         // The callback records the analytics event only when isSuccess is true; nothing else in
         // this method uses the ad result.
         OpenAdResultCallback callback = isSuccess =>
        {
            if (isSuccess == true)
            {
                LyAnalytics.eventNum("ad_seek_pause");
            }
        };
// 展示插屏广告
        LyAds.openAd("pause", callback);

        UIManager.Instance.OpenUIWindow<StopView>();
        // The mediator is fetched right after OpenUIWindow and cast directly, so it must already
        // be registered under its type name at this point.
        StopViewMediator stopViewMediator = (StopViewMediator) GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(
            typeof(StopViewMediator).Name);
        // The callbacks are passed in this order: go to the main view and close both windows;
        // close only StopView; reload the battle scene, restart game state and close both windows.
        stopViewMediator.SetEvent(() =>
        {
            //Actions Return(回到主界面）
            SceneChangeManager.Instance.BackToMainView();
            UIManager.Instance.CloseUIWindow<StopView>();
            UIManager.Instance.CloseUIWindow<BattlePlayView>();
        }, () =>
        {
            UIManager.Instance.CloseUIWindow<StopView>();
        }, () =>
        {
            SceneChangeManager.Instance.ReloadLevel(SceneType.Battle);
            GameController.Instance.OnRestartGame();
            //继续
            UIManager.Instance.CloseUIWindow<StopView>();
            UIManager.Instance.CloseUIWindow<BattlePlayView>();
        });
    }

    /// <summary>
    /// Routes CHANGEPLAYERKILL through the mediator, which writes to the kill counter.
    /// </summary>
    public class ChangePlayerKillCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            var mediator =
                (BattlePlayViewMedaitor) GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(BattlePlayViewMedaitor).Name);
            mediator.ChangePlayerKill((int) Notification.Body);
        }
    }

    public class ChangeLastHoleCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            var mediator =
                (BattlePlayViewMedaitor) GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(BattlePlayViewMedaitor).Name);
            mediator.ChangeLastHole((int) Notification.Body);
        }
    }


    public void ChangePlayerKill(int value)
    {
        // For example, 3 gives "吞噬了3个对手".
        kill.text = string.Format("吞噬了{0}个对手", value);
    }

    public void ChangeLastHole(int value)
    {
        // For example, 7 gives "剩余7个黑洞".
        other.text = string.Format("剩余{0}个黑洞", value);
    }

    public override void OnClose()
    {
        // Clears the listener so the next OnOpen adds StopBtnEvent only once.
        Stop.onClick.RemoveAllListeners();

        GarvedexGameKernel.Get<AppFacade>().RemoveMediator(typeof(BattlePlayViewMedaitor).Name);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(CHANGEPLAYERKILL);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(CHANGELASTHOLE);
    }
}
