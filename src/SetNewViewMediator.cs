/*
 * Holds the settings being edited: the player's UserInfo from GameRank and two volume values that
 * follow the sliders. Submit rejects a bad name, then applies and stores the volumes, sends the
 * user info and closes the window. Closing alone leaves the sound settings unchanged.
 */
using PureMVC.Patterns;
using UnityEngine;
using welvabex;
using BlackHole.Global;
using QFramework;
using BlackHole.Managers;

public class SetNewViewMediator : Mediator
{
    private AppFacade m_AppFacade;
    public UserInfo gameUserInfo;
    public LocalDataMgr m_LocalDataMgr;
    /// <summary>
    /// Pending volumes; they start at the stored volumes and follow the slider events.
    /// </summary>
    private float pendingMusicVolume;
    private float pendingSfxVolume;
    public SetNewViewMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        gameUserInfo = BlackHole.Global.GameRank.GetSelfInfo();
        m_LocalDataMgr = DalneNor.Base.GarvedexGameKernel.Get<LocalDataMgr>();
        pendingMusicVolume = m_LocalDataMgr.GlobalMusicVolume;
        pendingSfxVolume = m_LocalDataMgr.GlobalSfxVolume;

    }
    public void CloseBtnEvent()
    {
        UIManager.Instance.CloseUIWindow<SetNewView>(true);
        MonoSingleton<SoundManager>.Instance.PlayButton();
    }

    public void ChangeMusicValue(float value)
    {
        pendingMusicVolume = value;
    }
    public void ChangeAudioValue(float value)
    {
        pendingSfxVolume = value;
    }

    public void SubmitBtnEvent()
    {
        // A rejected name keeps the window open and applies nothing, including the volumes.
        if (LyGames.isBadWord(gameUserInfo.userName)) {
            welvabex.LyGames.showToast("名字中含有非法字符,请重新输入");
            return;
        }
        // The volumes are applied to SoundManager and written to LocalDataMgr together, so
        // playback and the stored settings match.
        MonoSingleton<SoundManager>.Instance.AdjustMusicVolume(pendingMusicVolume);
        MonoSingleton<SoundManager>.Instance.AdjustSfxVolume(pendingSfxVolume);
        m_LocalDataMgr.GlobalMusicVolume = pendingMusicVolume;
        m_LocalDataMgr.GlobalSfxVolume = pendingSfxVolume;
        // The window closes once this call returns, whether or not the callback has run; the
        // callback only shows a toast, and codes other than -1, 0 and 1 show nothing.
        BlackHole.Global.GameRank.SubmitUserInfo(gameUserInfo, retCode => {
            switch (retCode) {
                case -1:
                    welvabex.LyGames.showToast("网络错误");
                    break;
                case 0:
                    welvabex.LyGames.showToast("提交成功");
                    break;
                case 1:
                    welvabex.LyGames.showToast("提交失败");
                    break;
            }
        });
        UIManager.Instance.CloseUIWindow<SetNewView>(true);
    }
}
