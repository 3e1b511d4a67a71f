/*
 * Wires the pause panel's three buttons to the rush controller, reached through its static
 * inistace field: continue, return to the start scene, and restart. Each handler hides the panel
 * before calling the controller.
 */
using UnityEngine;

using welvabex;

public class NORNEREN_RushStopPanel : NORNEREN_UIBase
{
    public UIButton ContinueButton;
    public UIButton ResetButton;
    public UIButton MainButton;

    public override void Initialize()
    {
          
    }

    public override void RegistEvent()
    {
        // Clearing first keeps a repeated RegistEvent call from stacking duplicate handlers.
        ContinueButton.onClick.Clear();
        ContinueButton.onClick.Add(new EventDelegate(() =>
        {
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.HideUI(UINameEnum.RushStopPanel);
            // Stop(false) only fades the camera back in; play resumes in ResumeControl once the
            // tap-to-start panel fires its callback.
            NORNEREN_RushGameControl.inistace.Stop(false);

            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.ClickToStartGamePanel, false,()=> {

                NORNEREN_RushGameControl.inistace.ResumeControl();
            });
           
        }));


        MainButton.onClick.Clear();
        MainButton.onClick.Add(new EventDelegate(() =>
        {
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.HideUI(UINameEnum.RushStopPanel);
            NORNEREN_RushGameControl.inistace.ReturnMainUI();
        }));

        ResetButton.onClick.Clear();
        ResetButton.onClick.Add(new EventDelegate(() =>
        {
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.HideUI(UINameEnum.RushStopPanel);
            NORNEREN_RushGameControl.inistace.ReStart();
        }));
    }

    public override void UnInitialize()
    {
       
    }

    public override void UnRegistEvent()
    {
       
    }
}
