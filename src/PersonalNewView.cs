/*
 * Shows a progress result window with a slider, a percent label, three threshold markers at 25, 50
 * and 75 percent, a points line and three buttons that leave the window. OnInit builds the
 * mediator and finds the children by name. OnOpen registers that mediator and two commands on the
 * shared AppFacade and wires the buttons, and OnClose undoes each of those steps. Sending
 * CHANGESLIDER with a float body or CHANGRCARD with an int body drives the display. The nested
 * commands look up the mediator by its type name, and the mediator forwards the value to
 * ChangeSlider or ChangeCard here.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using DalneNor.Base;
using BlackHole.Managers;
using QFramework;

public class PersonalNewView : UIWindowBase
{
    /// <summary>
    /// Notification names that OnOpen maps to the nested commands, so sending them has an effect
    /// only while the window is open.
    /// </summary>
    public const string CHANGESLIDER = "CHANGESLIDER";
    public const string CHANGRCARD = "CHANGRCARD";
    /// <summary>
    /// Highlight colour that SetColor gives to reached markers; the other markers are reset to
    /// white.
    /// </summary>
    public Color TextColor = new Color(1, 1, 0, 1);
    public Text Card;
    public Button return_Button;
    public Button allcontinue_Button;
    public Button closeBtn;
    public GameObject show1;
    public GameObject show3;
    public GameObject show2;
    public Slider Progress_Slider;
    public Text Progress_Text;
    PersonalNewViewMediator m_PersonalNewViewMediator;
    public override void OnInit()
    {
        // The mediator is created once per init but is registered on every open and removed on
        // every close, so its name must match the type name that the commands and OnClose use.
        m_PersonalNewViewMediator = new PersonalNewViewMediator(typeof(PersonalNewViewMediator).Name, this);
        Card = transform.Find("Card").GetComponent<Text>();
        return_Button = transform.Find("return_Button").GetComponent<Button>();
        allcontinue_Button = transform.Find("allcontinue_Button").GetComponent<Button>();
        closeBtn = transform.Find("closeBtn").GetComponent<Button>();
        // Field names do not follow the child order: show2 is the 50% marker and show3 is the 75%
        // marker, and SetColor relies on that.
        show1 = transform.Find("25%").gameObject;
        show3 = transform.Find("75%").gameObject;
        show2 = transform.Find("50%").gameObject;
        Progress_Slider = transform.Find("Progress_Slider").GetComponent<Slider>();
        Progress_Text = transform.Find("Progress_Text").GetComponent<Text>();
    }
    public override void OnOpen()
    {
        GarvedexGameKernel.Get<AppFacade>().RegisterMediator(m_PersonalNewViewMediator);
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(CHANGESLIDER, () => { return new ChangeSliderCommand(); });
        GarvedexGameKernel.Get<AppFacade>().RegisterCommand(CHANGRCARD, () => { return new ChangeCardCommand(); });
        closeBtn.onClick.AddListener(CloseBtn);
        allcontinue_Button.onClick.AddListener(ContinueBtn);
        return_Button.onClick.AddListener(ReturnBtn);

    }
    public void ChangeSlider(float value)
    {
        // value is a 0 to 1 fraction that is truncated, not rounded, for the label and the
        // markers; for example 0.749 gives 74, shows "74%" and lights only the 25% marker.
        Progress_Slider.value = value;
        Progress_Text.text = (int)(value * 100) + "%";
        SetColor((int)(value * 100));
    }
    public void ChangeCard(int value)
    {
        Card.text = string.Format("积分  +{0}", value);
    }
    /// <summary>
    /// Closes this window and OneSelfView, then goes back to the main view.
    /// </summary>
    void CloseBtn()
    {
        UIManager.Instance.CloseUIWindow<PersonalNewView>(true);
        UIManager.Instance.CloseUIWindow<OneSelfView>(true);
        MonoSingleton<SceneChangeManager>.Instance.BackToMainView();
    }
    /// <summary>
    /// Resets the game state through GameController before closing both windows and reloading the
    /// single-player level.
    /// </summary>
    void ContinueBtn()
    {
        Singleton<GameController>.Instance.OnRestartGame();
        UIManager.Instance.CloseUIWindow<PersonalNewView>(true);
        UIManager.Instance.CloseUIWindow<OneSelfView>(true);
        MonoSingleton<SceneChangeManager>.Instance.ReloadLevel(SceneType.Single);
    }
    /// <summary>
    /// Does the same as CloseBtn.
    /// </summary>
    void ReturnBtn()
    {
        UIManager.Instance.CloseUIWindow<PersonalNewView>(true);
        UIManager.Instance.CloseUIWindow<OneSelfView>(true);
        MonoSingleton<SceneChangeManager>.Instance.BackToMainView();
    }

    void SetColor(int value)
    {
        // All markers are reset before the checks, so a lower value also clears earlier
        // highlights; each marker needs an Image on itself and a Text as its first child.
        show1.GetComponent<Image>().color = Color.white;
        show1.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        show2.GetComponent<Image>().color = Color.white;
        show2.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        show3.GetComponent<Image>().color = Color.white;
        show3.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        // Thresholds add up: 50 lights the 25% and 50% markers, 100 lights all three, and anything
        // under 25 leaves all of them white.
        if (value >= 25)
        {
            show1.GetComponent<Image>().color = TextColor;
            show1.transform.GetChild(0).GetComponent<Text>().color = TextColor;
        }
        if (value >= 50)
        {
            show2.GetComponent<Image>().color = TextColor;
            show2.transform.GetChild(0).GetComponent<Text>().color = TextColor;
        }
        if (value >= 75)
        {
            show3.GetComponent<Image>().color = TextColor;
            show3.transform.GetChild(0).GetComponent<Text>().color = TextColor;
        }
    }
    
    public override void OnClose()
    {
        GarvedexGameKernel.Get<AppFacade>().RemoveMediator(typeof(PersonalNewViewMediator).Name);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(CHANGESLIDER);
        GarvedexGameKernel.Get<AppFacade>().RemoveCommand(CHANGRCARD);
        // OnOpen adds the listeners again on every open, so clearing them here stops each click
        // from running its handler more than once.
        closeBtn.onClick.RemoveAllListeners();
        allcontinue_Button.onClick.RemoveAllListeners();
        return_Button.onClick.RemoveAllListeners();
    }


    public class ChangeSliderCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            // Body must be a boxed float, because a boxed int or double fails the unboxing cast;
            // the mediator is found only between OnOpen and OnClose.
            PersonalNewViewMediator mediator = (PersonalNewViewMediator)GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(PersonalNewViewMediator).Name);
            mediator.ChangeSlider((float)Notification.Body);
        }
    }
    public class ChangeCardCommand : SimpleCommand
    {
        public override void Execute(INotification Notification)
        {
            PersonalNewViewMediator mediator = (PersonalNewViewMediator)GarvedexGameKernel.Get<AppFacade>().RetrieveMediator(typeof(PersonalNewViewMediator).Name);
            // Body must be a boxed int.
            mediator.ChangeCard((int)Notification.Body);
        }
    }
}
