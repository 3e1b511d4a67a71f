/*
 * Shows the classic-mode results as a ranking list and offers to leave or replay. On open it
 * registers a mediator and the ADDRANKINFO command. The command passes a List<PlayerRankData> to
 * the mediator, which calls AddRankInfo once per entry. Each call clones the Grid template under
 * GridParent and records the clone in GoList. OnClose destroys and clears those rows, so the next
 * opening starts from an empty list.
 */
using System.Collections.Generic;
using BlackHole.GameData;
using BlackHole.Global;
using BlackHole.Managers;
using BlackHole.Tools;
using DalneNor.Base;
using UnityEngine;
using UnityEngine.UI;


public class ClassicalNewEndView : UIWindowBase
{
    public const string ADDRANKINFO = "ADDRANKINFO";

    public Button Close_Button;
    public GameObject Grid;
    public Button Continue_Button;
    public GameObject GridParent;

    /// <summary>
    /// Rows created by AddRankInfo, kept so OnClose can destroy them.
    /// </summary>
    public List<GameObject> GoList = new List<GameObject>();

    private ClassicalNewEndViewMediator m_ClassicalNewEndViewMediator;

    public override void OnInit()
    {
        m_ClassicalNewEndViewMediator = new ClassicalNewEndViewMediator(typeof(ClassicalNewEndViewMediator).Name, this);
        Close_Button = transform.Find("Close_Button").GetComponent<Button>();
        Grid = transform.Find("Grid").gameObject;
        GridParent = transform.Find("GridParent").gameObject;
        Continue_Button = transform.Find("Continue_Button").GetComponent<Button>();
    }

    public override void OnOpen()
    {
        //注册
        GarvedexGameKernel.Get<AppFacade>().RegisterMediator(m_ClassicalNewEndViewMediator);
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(ADDRANKINFO, () => new AddRankInfoCommand());
        Close_Button.onClick.AddListener(CloseBtnEvent);
        Continue_Button.onClick.AddListener(ReturnBtnEvent);
    }

    public class AddRankInfoCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            var mediator = (ClassicalNewEndViewMediator) GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(
                typeof(ClassicalNewEndViewMediator).Name);
            // The body must be a List<PlayerRankData>, or the cast throws. A null body casts fine
            // and the mediator then ignores it.
            mediator.AddRankInfo((List<PlayerRankData>) Notification.Body);
        }
    }

    public void AddRankInfo(PlayerRankData newValue)
    {
        var row = GameObject.Instantiate(Grid);
        // The clone copies the template's active state, so it is switched on explicitly.
        row.SetActive(true);
        row.GetComponent<SetGridInfo>().SetInfo(newValue);
        // SetParent keeps world scale by default, which can change the local scale, so the next
        // line resets it to one to match the layout.
        row.transform.SetParent(GridParent.transform);
        row.transform.localScale = Vector3.one;
        // Rows whose playerName equals the local user's name are tinted with the hex colour.
        // Another player with the same name would be tinted too.
        if (newValue.playerName.Equals(GameRank.GetSelfInfo().userName))
        {
            row.GetComponent<Image>().color = Color.white;
            row.GetComponent<Image>().color = ColorFormat.HexToRGB("f8eb5e");
        }

        GoList.Add(row);
    }


    private void CloseBtnEvent()
    {
        UIManager.Instance.CloseUIWindow<ClassicalNewEndView>();

        UIManager.Instance.CloseUIWindow<ClassicalPlayView>();
        SceneChangeManager.Instance.BackToMainView();
    }


    /// <summary>
    /// Bound to Continue_Button: after closing both classic windows it restarts game state and
    /// reloads the classic scene.
    /// </summary>
    private void ReturnBtnEvent()
    {
        UIManager.Instance.CloseUIWindow<ClassicalNewEndView>();

        UIManager.Instance.CloseUIWindow<ClassicalPlayView>();
        GameController.Instance.OnRestartGame();

        SceneChangeManager.Instance.ReloadLevel(SceneType.Classic);
    }

    public override void OnClose()
    {
        GarvedexGameKernel.Get<AppFacade>().RemoveMediator(typeof(ClassicalNewEndViewMediator).Name);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(ADDRANKINFO);
        Close_Button.onClick.RemoveAllListeners();
        Continue_Button.onClick.RemoveAllListeners();
        // Only the tracked clones are destroyed, so the Grid template stays in place for the next
        // open.
        for (int i = 0; i < GoList.Count; i++)
        {
            GameObject.Destroy(GoList[i]);
        }

        GoList.Clear();
    }
}
