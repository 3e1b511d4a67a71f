using UnityEngine;

/// <summary>
/// The Jump pause menu (prefab StopPanel), opened by the HUD's pause button after it paused the run and muted the
/// music: resume undoes both, restart replays the level, home goes back to the start scene.
/// </summary>
public class NORNEREN_StopPanel : NORNEREN_UIBase
{
    public UIButton ContinueButton;
    public UIButton ResetButton;
    public UIButton MainButton;

    public override void Initialize()
    {
    }

    public override void RegistEvent()
    {
        ContinueButton.onClick.Clear();
        ContinueButton.onClick.Add(new EventDelegate(() =>
        {
            NORNEREN_UIManager.GetInstance.HideUI(UINameEnum.StopPanel);
            NORNEREN_JumpController.GetInstance.Pause(false);
            NORNEREN_JumpController.GetInstance.SetMusicMute(false);
        }));

        ResetButton.onClick.Clear();
        ResetButton.onClick.Add(new EventDelegate(() =>
        {
            NORNEREN_UIManager.GetInstance.HideUI(UINameEnum.StopPanel);
            NORNEREN_JumpController.GetInstance.Replay();
        }));

        MainButton.onClick.Clear();
        MainButton.onClick.Add(new EventDelegate(() =>
        {
            NORNEREN_UIManager.GetInstance.HideUI(UINameEnum.StopPanel);
            NORNEREN_JumpController.GetInstance.Return();
        }));
    }

    public override void UnInitialize()
    {
    }

    public override void UnRegistEvent()
    {
    }
}
