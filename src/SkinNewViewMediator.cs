/*
 * Gives SkinNewView access to the ServerDataMgr, and when the close button is pressed it closes
 * the window through UIManager and plays the button sound.
 */
using UnityEngine;
using DalneNor.Base;
using QFramework;

public class SkinNewViewMediator : Mediator
{
    public ServerDataMgr ServerDataMgr;
    public SkinNewViewMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        ServerDataMgr = GarvedexGameKernel.Get<ServerDataMgr>();
    }

    public void CloseBtnEvent()
    {
        UIManager.Instance.CloseUIWindow<SkinNewView>(true);
        MonoSingleton<BlackHole.Managers.SoundManager>.Instance.PlayButton();
    }

}
