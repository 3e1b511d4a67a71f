/*
 * Shows the battle-mode defeat screen with the player's rank, the points gained and the name of
 * whoever ate the player, plus buttons to replay or leave. OnOpen registers a mediator and three
 * commands with the AppFacade. When a command runs, it fetches the mediator by its type name, and
 * the mediator passes the notification body on to one of the setters here. Both buttons close this
 * window and BattlePlayView and reset BattleRankData, then either reload the battle scene or go
 * back to the main view. OnClose removes the button listeners, the mediator and the rank and
 * points commands.
 */
using BlackHole.Battle;
using BlackHole.GameData;
using BlackHole.Managers;
using DalneNor.Base;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

public class BattleFailEndView : UIWindowBase
{
    /// <summary>
    /// Notification names for the commands. BattleWinEndView uses the same strings for rank and
    /// points, so closing either end window removes the commands registered under these names.
    /// </summary>
    public const string CHANGEPLAYERRANK = "CHANGEPLAYERRANK";
    public const string CHANGEPLAYEREXP = "CHANGEPLAYEREXP";
    public const string CHANGEKILLNAME = "CHANGEKILLNAME ";
    public Button return_Button;
    public Button allcontinue_Button;
    public Text Rank;
    public Text Card;
    public Text ShowName;

    private BattleFailEndViewMediator m_BattleFailEndViewMediator;

    public override void OnInit()
    {
        // The mediator keeps this window as its view component, which is how commands reach the
        // Text fields. It is built once here and registered again on each open.
        m_BattleFailEndViewMediator = new BattleFailEndViewMediator(typeof(BattleFailEndViewMediator).Name, this);
        return_Button = transform.Find("return_Button").GetComponent<Button>();
        allcontinue_Button = transform.Find("allcontinue_Button").GetComponent<Button>();
        ShowName = transform.Find("ShowName").GetComponent<Text>();
        Rank = transform.Find("Rank").GetComponent<Text>();
        Card = transform.Find("Card").GetComponent<Text>();
    }

    public override void OnOpen()
    {
        //注册
        GarvedexGameKernel.Get<AppFacade>().RegisterMediator(m_BattleFailEndViewMediator);
        // Each command is built by a factory when its notification is dispatched. The body must be
        // a boxed int for rank and points and a string for the kill name, or the cast in Execute
        // throws InvalidCastException.
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(CHANGEPLAYERRANK, () => new ChangePlayerRankCommand());
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(CHANGEPLAYEREXP, () => new ChangePlayerXpCommand());
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(CHANGEKILLNAME, () => new ChangeKillNameCommand());
        allcontinue_Button.onClick.AddListener(ContinueBtnEvent);
        return_Button.onClick.AddListener(ReturnBtnEvent);
    }

    /// <summary>
    /// Runs when CHANGEPLAYERRANK is sent while the window is open, and routes the value through
    /// the mediator rather than calling the window directly.
    /// </summary>
    public class ChangePlayerRankCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            var mediator = (BattleFailEndViewMediator) GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(
                typeof(BattleFailEndViewMediator).Name);
            mediator.ChangePlayerRank((int) Notification.Body);
        }
    }

    public class ChangePlayerXpCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            var mediator =
                (BattleFailEndViewMediator) GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(
                    typeof(BattleFailEndViewMediator).Name);
            mediator.ChangePlayerXp((int) Notification.Body);
        }
    }

    public class ChangeKillNameCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            var mediator =
                (BattleFailEndViewMediator) GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(
                    typeof(BattleFailEndViewMediator).Name);
            mediator.ChangeKillName((string) Notification.Body);
        }
    }

    public void ChangePlayerRank(int value)
    {
        // Shows the bare number, so a rank of 5 appears as "5".
        Rank.text = string.Format("{0}", value);
    }

    public void ChangePlayerXp(int value)
    {
        // For example, 120 becomes "积分  +120"; the double space is part of the label.
        Card.text = string.Format("积分  +{0}", value);
    }

    public void ChangeKillName(string value)
    {
        // Wraps only the name in a rich-text colour tag, so the rest of the sentence keeps the
        // Text's own colour.
        ShowName.text = string.Format("您被<color=#53ff0e>{0}</color>吞了！", value);
    }


    /// <summary>
    /// Replay path: closes this window and the HUD, runs OnRestartGame, clears rank data and then
    /// reloads the battle scene.
    /// </summary>
    private void ContinueBtnEvent()
    {
       
        UIManager.Instance.CloseUIWindow<BattleFailEndView>();

        UIManager.Instance.CloseUIWindow<BattlePlayView>();
        GameController.Instance.OnRestartGame();
        BattleRankData.ResetRankData();
        SceneChangeManager.Instance.ReloadLevel(SceneType.Battle);
    }


    /// <summary>
    /// Same teardown as replay but without OnRestartGame, and it ends at the main view.
    /// </summary>
    private void ReturnBtnEvent()
    {
         UIManager.Instance.CloseUIWindow<BattleFailEndView>();

        UIManager.Instance.CloseUIWindow<BattlePlayView>();
        BattleRankData.ResetRankData();
        SceneChangeManager.Instance.BackToMainView();
    }


    /// <summary>
    /// Removing the listeners stops the AddListener calls in the next OnOpen from stacking a second
    /// handler on each button.
    /// </summary>
    public override void OnClose()
    {
        allcontinue_Button.onClick.RemoveAllListeners();
        return_Button.onClick.RemoveAllListeners();

        GarvedexGameKernel.Get<AppFacade>().RemoveMediator(typeof(BattleFailEndViewMediator).Name);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(CHANGEPLAYERRANK);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(CHANGEPLAYEREXP);
    }
}
