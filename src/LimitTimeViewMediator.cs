/*
 * Collects the skins whose first unlock condition is 6 from ServerDataMgr's skin data and hands
 * them to LimitTimeView.AddValue; it also closes that window on request.
 */
using System.Collections.Generic;
using BlackHole.Global;
using BlackHole.Managers;
using DalneNor.Base;
using UnityEngine;
using welvabex;

public class LimitTimeViewMediator : Mediator
{
    public LimitTimeView _limitTimeView;
    public Dictionary<string, Skins_BlackHole> SkinData;
    private List<LimitSkinInfo> _limitSkinInfos;
    public LimitTimeViewMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        _limitTimeView = (LimitTimeView)viewComponent;
        SkinData       = GarvedexGameKernel.Get<ServerDataMgr>().SkinData;
    }
    
    /// <summary>
    /// Builds a fresh list on each call. Each skin entry is read at index 0 of UnlockConds1 and
    /// UnlockCondValues1, so both need at least one element; the first condition value becomes
    /// unlockNum.
    /// </summary>
    public void SetValue()
    {
        _limitSkinInfos = new List<LimitSkinInfo>();
        foreach (var item in SkinData.Values)
        {
            if(item.UnlockConds1[0] == 6)
            {
                LimitSkinInfo skinInfo = new LimitSkinInfo();
                skinInfo.ID = item.ID;
                skinInfo.picName = item.FileName_BlackHole;
                skinInfo.unlockNum = item.UnlockCondValues1[0];
                _limitSkinInfos.Add(skinInfo);
            } 
        }

        _limitTimeView.AddValue(_limitSkinInfos);
    }

    public void CloseBtnEvent()
    {
        UIManager.Instance.CloseUIWindow<LimitTimeView>();
        SoundManager.Instance.PlayButton();
    }
}

public class LimitSkinInfo
{
    public string ID;
    public string picName;
    public string unlockNum;
}
