/*
 * Shows the battle-mode victory screen with the player's rank and points, plus replay and leave
 * buttons. It follows the defeat screen's pattern: OnOpen registers a mediator and two commands,
 * and each command looks up the mediator by type name and passes its int body to a setter here.
 * Both buttons reset BattleRankData first and close this window and BattlePlayView. They then
 * either reload the battle scene or return to the main view. OnClose removes the listeners, the
 * mediator and both commands.
 */
using BlackHole.Battle;
using BlackHole.GameData;
using BlackHole.Managers;
using DalneNor.Base;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

public class BattleWinEndView : UIWindowBase
{
    /// <summary>
    /// These are the same strings BattleFailEndView uses, so closing either end window removes the
    /// commands registered under these names.
    /// </summary>
    public const string CHANGEPLAYERRANK = "CHANGEPLAYERRANK";
    public const string CHANGEPLAYEREXP = "CHANGEPLAYEREXP";
    public Button return_Button;
    public Button allcontinue_Button;
    public Text Rank;
    public Text Card;

    BattleWinEndViewMediator m_BattleWinEndViewMediator;

    public override void OnInit()
    {
        // The mediator holds this window as its view so that commands can reach Rank and Card.
        m_BattleWinEndViewMediator = new BattleWinEndViewMediator(typeof(BattleWinEndViewMediator).Name, this);
        return_Button = transform.Find("return_Button").GetComponent<Button>();
        allcontinue_Button = transform.Find("allcontinue_Button").GetComponent<Button>();
        Rank = transform.Find("Rank").GetComponent<Text>();
        Card = transform.Find("Card").GetComponent<Text>();
    }

    public override void OnOpen()
    {
        //注册
        GarvedexGameKernel.Get<AppFacade>().RegisterMediator(m_BattleWinEndViewMediator);
        // Bodies sent under these names must be boxed ints, because Execute unboxes them directly.
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(CHANGEPLAYERRANK, () => new ChangePlayerRankCommand());
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(CHANGEPLAYEREXP, () => new ChangePlayerXpCommand());
        allcontinue_Button.onClick.AddListener(ContinueBtnEvent);
        return_Button.onClick.AddListener(ReturnBtnEvent);
    }

    public class ChangePlayerRankCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            var mediator = (BattleWinEndViewMediator) GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(
                typeof(BattleWinEndViewMediator).Name);
            mediator.ChangePlayerRank((int) Notification.Body);
        }
    }

    public class ChangePlayerXpCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            var mediator =
                (BattleWinEndViewMediator) GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(
                    typeof(BattleWinEndViewMediator).Name);
            mediator.ChangePlayerXp((int) Notification.Body);
        }
    }

    public void ChangePlayerRank(int value)
    {
        // Shows the bare number, so rank 1 appears as "1".
        Rank.text = string.Format("{0}", value);
    }

    public void ChangePlayerXp(int value)
    {
        // For example, 80 becomes "积分  +80".
        Card.text = string.Format("积分  +{0}", value);
    }


    /// <summary>
    /// Unlike the defeat screen, rank data is reset before any window closes. OnRestartGame still
    /// runs ahead of the scene reload.
    /// </summary>
    private void ContinueBtnEvent()
    {
        BattleRankData.ResetRankData();
        UIManager.Instance.CloseUIWindow<BattleWinEndView>();

        UIManager.Instance.CloseUIWindow<BattlePlayView>();
        GameController.Instance.OnRestartGame();

        SceneChangeManager.Instance.ReloadLevel(SceneType.Battle);
    }


    /// <summary>
    /// Same teardown as replay, minus OnRestartGame, ending at the main view.
    /// </summary>
    private void ReturnBtnEvent()
    {
        BattleRankData.ResetRankData();
        UIManager.Instance.CloseUIWindow<BattleWinEndView>();

        UIManager.Instance.CloseUIWindow<BattlePlayView>();
        SceneChangeManager.Instance.BackToMainView();
    }


    /// <summary>
    /// Listener removal keeps the next OnOpen from attaching a second handler to each button.
    /// </summary>
    public override void OnClose()
    {
        allcontinue_Button.onClick.RemoveAllListeners();
        return_Button.onClick.RemoveAllListeners();

        GarvedexGameKernel.Get<AppFacade>().RemoveMediator(typeof(BattleWinEndViewMediator).Name);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(CHANGEPLAYERRANK);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(CHANGEPLAYEREXP);
    }
}
