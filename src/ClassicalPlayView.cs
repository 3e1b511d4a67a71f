/*
 * Drives the in-game HUD for classic mode: a countdown text, a count of devoured opponents, five
 * leaderboard rows plus the player's own row, and a pause button. OnInit creates the mediator and
 * caches the child widgets. OnOpen registers that mediator and three commands with the AppFacade,
 * and OnClose removes them again. Game code sends a notification under one of the three name
 * constants; the matching nested command fetches the mediator by its class name, and the mediator
 * forwards the value to this view. Pressing pause shows an ad, opens StopView and hands it three
 * callbacks.
 */
using DG.Tweening;
using DalneNor.Base;
using welvabex;
using QFramework;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BlackHole.Managers;

public class ClassicalPlayView : UIWindowBase
{
    /// <summary>
    /// Notification names. OnOpen binds each one to the nested command for the same purpose, and
    /// OnClose unbinds it, so senders must use these exact strings.
    /// </summary>
    public const string CHANGRGAMECUTDOWN = "CHANGRGAMECUTDOWN";
    public const string CHANGRANKINFO = "CHANGRANKINFO";
    public const string CHANGEATOTHER = "CHANGEATOTHER";

    public Button Stop;
    public Text kill;
    public GameObject First;
    public GameObject Second;
    public GameObject Thirs;
    public GameObject Four;
    public GameObject Five;
    public GameObject my;

    //----------左上角计时
    public Text Time;

    /// <summary>
    /// OnInit fills this list in order from First to Five, so index i is leaderboard row i+1, and
    /// SetRankInfo writes value[i] into it.
    /// </summary>
    public List<SetTimeInfo> PlayerRankDataList = new List<SetTimeInfo>();
    public SetTimeInfo m_SetTimeInfo;

    private ClassicalPlayViewMediator m_ClassicalPlayViewMediator;

    public override void OnInit()
    {
        // The mediator is named after its class. The nested commands look it up by that same name
        // and OnClose removes it by that name, so the two must stay equal.
        m_ClassicalPlayViewMediator = new ClassicalPlayViewMediator(typeof(ClassicalPlayViewMediator).Name, this);

        Stop = transform.Find("Stop").GetComponent<Button>();
        kill = transform.Find("Eat/kill").GetComponent<Text>();

        First = transform.Find("ViewList/First").gameObject;
        Second = transform.Find("ViewList/Second").gameObject;
        Thirs = transform.Find("ViewList/Thirs").gameObject;
        Four = transform.Find("ViewList/Four").gameObject;
        Five = transform.Find("ViewList/Five").gameObject;
        my = transform.Find("ViewList/my").gameObject;

        Time = transform.Find("timeCase/Time").GetComponent<Text>();

        PlayerRankDataList.Add(First.GetComponent<SetTimeInfo>());
        PlayerRankDataList.Add(Second.GetComponent<SetTimeInfo>());
        PlayerRankDataList.Add(Thirs.GetComponent<SetTimeInfo>());
        PlayerRankDataList.Add(Four.GetComponent<SetTimeInfo>());
        PlayerRankDataList.Add(Five.GetComponent<SetTimeInfo>());

        m_SetTimeInfo = my.GetComponent<SetTimeInfo>();
    }
    public override void OnOpen()
    {
        // Resets the counter text to zero each time the window opens.
        ChangEatOther(0);
        GarvedexGameKernel.Get<AppFacade>().RegisterMediator(m_ClassicalPlayViewMediator);
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(CHANGRGAMECUTDOWN, () => new ChangeGameCutDownCommand());
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(CHANGRANKINFO, () => new SetRankInfoCommand());
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(CHANGEATOTHER, () => new ChangeEatOtherCommand());
        Stop.onClick.AddListener(StopBtnEvent);
    }
    public void ChangGameCutDown(string value)
    {
        Time.text = value;
    }

    public void SetRankInfo(List<PlayerRankData> value)
    {
        // Needs at least six entries: the first five fill the leaderboard rows and index 5 is the
        // player's own row. With seven entries, indices 0 to 5 are shown and index 6 is ignored;
        // null or fewer than six entries leaves every row unchanged.
        if (value == null || value.Count < 6)
        {
            return;
        }
        for (int i = 0; i < 5; i++)
        {
            PlayerRankDataList[i].SetInfo(value[i]);
        }

        m_SetTimeInfo.SetMyInfo(value[5]);
    }

    public void ChangEatOther(int value)
    {
        // Shows the number of devoured opponents, e.g. a value of 3 gives "吞噬3个对手".
        kill.text = string.Format("吞噬{0}个对手", value);
    }

    void StopBtnEvent()
    {
        // The result of the pause ad only decides whether analytics are logged; the pause window
        // opens whether or not the ad succeeds.
        OpenAdResultCallback adResultCallback = delegate (bool isSuccess)
        {
            if (isSuccess)
            {
                welvabex.LyAnalytics.eventNum("ad_classic_pause");
            }
        };
        LyAds.openAd("pause", adResultCallback);

        UIManager.Instance.OpenUIWindow<StopView>();
        // StopView is opened first and its mediator is then fetched by class name; the cast
        // expects a StopViewMediator registered under that name.
        var stopViewMediator = (StopViewMediator)GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(StopViewMediator).Name);
        // Three callbacks in order: go back to the main view and close both windows; close only
        // the pause window; or reload the classic level, restart the game and close both windows.
        stopViewMediator.SetEvent(() =>
        {
            MonoSingleton<SceneChangeManager>.Instance.BackToMainView(null);
            UIManager.Instance.CloseUIWindow<StopView>();
            UIManager.Instance.CloseUIWindow<ClassicalPlayView>();
        }, () => { UIManager.Instance.CloseUIWindow<StopView>(); }, () =>
        {
            MonoSingleton<SceneChangeManager>.Instance.ReloadLevel(SceneType.Classic);
            Singleton<GameController>.Instance.OnRestartGame();
            UIManager.Instance.CloseUIWindow<StopView>();
            UIManager.Instance.CloseUIWindow<ClassicalPlayView>();
        });
    }

    public class ChangeGameCutDownCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            ClassicalPlayViewMediator mediator = (ClassicalPlayViewMediator)GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(ClassicalPlayViewMediator).Name);
            // The notification body must be a string; any other type makes the cast throw.
            mediator.ChangGameCutDown((string)Notification.Body);
        }
    }

    public class SetRankInfoCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            ClassicalPlayViewMediator mediator = (ClassicalPlayViewMediator)GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(ClassicalPlayViewMediator).Name);
            // The body must be a List<PlayerRankData>, which SetRankInfo then checks for at least
            // six entries.
            mediator.ChangRankInfo((List<PlayerRankData>)Notification.Body);
        }
    }
    public class ChangeEatOtherCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            ClassicalPlayViewMediator mediator = (ClassicalPlayViewMediator)GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(ClassicalPlayViewMediator).Name);
            // The body must be an EntryptInt; the mediator converts it to int for display.
            mediator.ChangEatOther((EntryptInt)Notification.Body);
        }
    }


    public override void OnClose()
    {
        // Undoes every registration made in OnOpen, so a later open can register the mediator and
        // commands again.
        GarvedexGameKernel.Get<AppFacade>().RemoveMediator(typeof(ClassicalPlayViewMediator).Name);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(CHANGRGAMECUTDOWN);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(CHANGRANKINFO);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(CHANGEATOTHER);

        // Removes the pause handler added in OnOpen; without this, each reopen would stack another
        // handler.
        Stop.onClick.RemoveAllListeners();
    }
}
