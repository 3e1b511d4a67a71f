/*
 * Offers the comment page. GoToMask opens it through LyGames.openComment, and when that reports
 * back, the unlock-skin panel is shown for Rush_sphere03 and this panel hides. Close only hides
 * the panel.
 */
using UnityEngine;
using welvabex;

public class NORNEREN_CommentsToUnlockPanel : NORNEREN_UIBase
{
    private UIButton m_goToMaskBtn;

    private UIButton m_closeBtn;

    public override void Initialize()
    {
        this.m_goToMaskBtn = transform.Find("GoToMask").GetComponent<UIButton>();
        this.m_closeBtn = transform.Find("Close").GetComponent<UIButton>();
    }
    public override void RegistEvent()
    {
        this.m_goToMaskBtn.onClick.Add(new EventDelegate(GoToMarket));
        this.m_closeBtn.onClick.Add(new EventDelegate(delegate ()
        {
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.HideUI(UINameEnum.CommentsToUnlockPanel);
        }));
    }

    public override void UnInitialize()
    {

    }

    public override void UnRegistEvent()
    {

    }

    private void GoToMarket()
    {
        Debug.Log("GoToMarket");
        LyGames.openComment(delegate
        {
            // The unlock panel opens before this one hides. "rush" and the skin id are passed as
            // its show arguments.
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.UnLockSkinPanel, false, null, "rush", GameControl.Rush_sphere03);
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.HideUI(UINameEnum.CommentsToUnlockPanel);
        });
    }
}
