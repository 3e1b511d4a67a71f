/*
 * Finishes a personal classic game when the state machine enters this state. It opens the end view
 * and measures what fraction of all scene object score the player swallowed, then shows that
 * fraction. It converts the fraction to points through the single-mode settlement table and
 * submits those points added to the stored rank score. Round data is reset afterwards, so every
 * step that reads this round's values runs first.
 */
using BlackHole.Global;
using BlackHole.Managers;
using BlackHole.Player;
using BlackHole.Tools;
using DalneNor.Base;
using DalneNor.FSMMachine;
using welvabex;
using QFramework;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameRank = BlackHole.Global.GameRank;

/// <summary>
/// 经典模式 结束状态
/// </summary>
public class ClassicEndState : State
{
    private AppFacade m_AppFacade;
    public ClassicEndState(string name) : base(name)
    {
        m_AppFacade = GarvedexGameKernel.Get<AppFacade>();

    }

    public override void EnterCallback(IState prev)
    {
        base.EnterCallback(prev);
        OpenAdResultCallback callback = (bool isSuccess) => {
            if (isSuccess)
            {
                LyAnalytics.eventNum("ad_person_finish");
            }
        };
        LyAds.openAd("hd_finish", callback);
        UIManager.Instance.OpenUIWindow<PersonalNewView>();

        #region 玩家获得的实际积分计算及发放
        // Looks the player up by GameObject name, so an object named "Player" carrying
        // BlackHoleCtrl must exist.
        HoleData holeData = GameObject.Find("Player").GetComponent<BlackHoleCtrl>().HoleData;//获取玩家吞噬总量
        // Example: 300 of 1200 gives 0.25.
        float sliderValue = (float)holeData.CurrentScore_Total / Singleton<HDDZZ_DataManager>.Instance.SceneObjsScorCount;
        GarvedexGameKernel.Get<LocalDataMgr>().RoundEatPercent = sliderValue;//获取吞掉的百分比
        m_AppFacade.SendNotification("CHANGESLIDER", sliderValue);
        m_AppFacade.SendNotification("CHANGESLIDERVALUE", 0f);
        int points = GetRoundExp(sliderValue);//根据当前吞掉的占比数据 查表发放对应积分
        // The card shows only this round's points, before the stored score is added.
        m_AppFacade.SendNotification("CHANGRCARD", points);//当局积分

        if (!string.IsNullOrEmpty(GameRank.getSelfRankScore()))
        {
            points += int.Parse(GameRank.getSelfRankScore());
        }
        GameRank.SubmitRankScore(points + string.Empty, delegate (int retcode)
        {
        });
        #endregion

        Singleton<HDDZZ_DataManager>.Instance.ResetRoundData();

        Singleton<GameController>.Instance.CheckSkinUnlock();
    }

    /// <summary>
    /// Walks the table rows in the order the dictionary yields them and returns the Integral of the
    /// first row whose Percent is at most the swallowed percentage, or 0 when no row matches; the
    /// rows therefore need to run from highest Percent down. Example: with rows 80, 50 and 0 and
    /// sliderValue 0.6 (60), the 80 row is skipped and the 50 row is taken.
    /// </summary>
    private int GetRoundExp(float sliderValue)
    {
        int points = 0;
        Dictionary<string, GameSettlement_Single> AllData = JsonTools.LoadAllJsonData<GameSettlement_Single>();
        List<GameSettlement_Single> datas = AllData.Values.ToList();
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].Percent <= (sliderValue * 100))
            {
                points = datas[i].Integral;
                break;
            }
            else
            {
                continue;
            }
        }
        return points;
    }
}
