/*
 * Settings window where the player edits name, sex, music volume and sound-effect volume. OnOpen
 * registers the mediator, wires the controls and fills them from the mediator's user info and
 * stored volumes. Edits go straight into the mediator's UserInfo or its pending volumes. Nothing
 * is applied or sent until the confirm button calls the mediator's SubmitBtnEvent, and OnClose
 * removes the listeners and the mediator.
 */
using UnityEngine;
using UnityEngine.UI;
using BlackHole.Global;
using DalneNor.Base;
using BlackHole.Managers;
using QFramework;

public class SetNewView : UIWindowBase
{
    SetNewViewMediator m_SetNewViewMediator;
    public Button allclose_Button;
    public Toggle mansexcase_Toggle;
    public Toggle womansexcase_Toggle;
    public InputField name_Input;
    public Button sure_Button;
    public GameObject man;
    public GameObject woman;
    public Slider Music_Slider;
    public Slider Audio_Slider;

    public override void OnInit()
    {
        m_SetNewViewMediator = new SetNewViewMediator(typeof(SetNewViewMediator).Name,this);
        allclose_Button = transform.Find("allclose_Button").GetComponent<Button>();
        mansexcase_Toggle = transform.Find("sex/mansexcase_Toggle").GetComponent<Toggle>();
        womansexcase_Toggle = transform.Find("sex/womansexcase_Toggle").GetComponent<Toggle>();
        name_Input = transform.Find("name/name_Input").GetComponent<InputField>();
        sure_Button = transform.Find("sure_Button").GetComponent<Button>();
        man= transform.Find("photo-case/photo-size/man").gameObject;
        woman = transform.Find("photo-case/photo-size/woman").gameObject;
        Music_Slider = transform.Find("Music_Slider").GetComponent<Slider>();
        Audio_Slider = transform.Find("Audio_Slider").GetComponent<Slider>();

    }
    public override void OnOpen()
    {
        GarvedexGameKernel.Get<AppFacade>().RegisterMediator(m_SetNewViewMediator);
        // The close button calls the mediator directly, which closes the window without applying
        // the pending volumes.
        allclose_Button.onClick.AddListener(m_SetNewViewMediator.CloseBtnEvent);
        // Only the man toggle has a listener, so choosing woman is seen only as the man toggle
        // turning off.
        mansexcase_Toggle.onValueChanged.AddListener(ToggleSelect);
        sure_Button.onClick.AddListener(SubmitBtnEvent);
        name_Input.onValueChanged.AddListener(OnNameValueChange);
        Music_Slider.onValueChanged.AddListener(m_SetNewViewMediator.ChangeMusicValue);
        Audio_Slider.onValueChanged.AddListener(m_SetNewViewMediator.ChangeAudioValue);
        // Listeners are attached before these assignments, so setting the text, toggle and slider
        // values can raise their change events and write the same values back into the mediator.
        name_Input.text = m_SetNewViewMediator.gameUserInfo.userName;
        // Any sex value other than 1 is shown as woman.
        if (m_SetNewViewMediator.gameUserInfo.sex == 1)
        {
            man.SetActive(true);
            woman.SetActive(false);
            mansexcase_Toggle.isOn = true;
        }
        else
        {
            man.SetActive(false);
            woman.SetActive(true);
            womansexcase_Toggle.isOn = true;
        }
        Music_Slider.value = m_SetNewViewMediator.m_LocalDataMgr.GlobalMusicVolume;
        Audio_Slider.value = m_SetNewViewMediator.m_LocalDataMgr.GlobalSfxVolume;
    }
    private void ToggleSelect(bool select)
    {
        // Sex and the head image id change together: 1 and "1" for man, 2 and "2" for woman.
        if (select)
        {
            man.SetActive(true);
            woman.SetActive(false);
            m_SetNewViewMediator.gameUserInfo.sex = 1;
            m_SetNewViewMediator.gameUserInfo.headImgUrl = 1 + "";
        }
        else
        {
            man.SetActive(false);
            woman.SetActive(true);
            m_SetNewViewMediator.gameUserInfo.sex = 2;
            m_SetNewViewMediator.gameUserInfo.headImgUrl = 2 + "";
        }
    }
    private void SubmitBtnEvent()
    {
        m_SetNewViewMediator.SubmitBtnEvent();
    }

    private void OnNameValueChange(string name)
    {
        // Each keystroke writes the name into the user info right away; the name is checked for
        // bad words only on submit.
        m_SetNewViewMediator.gameUserInfo.userName = name;
    }
    public override void OnClose()
    {
        allclose_Button.onClick.RemoveAllListeners();
        mansexcase_Toggle.onValueChanged.RemoveAllListeners();
        sure_Button.onClick.RemoveAllListeners();
        name_Input.onValueChanged.RemoveAllListeners();
        Music_Slider.onValueChanged.RemoveAllListeners();
        Audio_Slider.onValueChanged.RemoveAllListeners();
        // Removed by the mediator's runtime type name, which matches the name given at
        // construction.
        GarvedexGameKernel.Get<AppFacade>().RemoveMediator(m_SetNewViewMediator.GetType().Name);
    }


}
