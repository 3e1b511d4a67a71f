/*
 * State that ends a single-mode round on entry. It opens an ad, shows the results window, and
 * stores and broadcasts the share of the scene score the player ate. It then converts that share
 * into experience points from the settlement table, adds them to the player's rank score and
 * submits the result. Last, it resets round data and checks skin unlocks. The steps match
 * SingleCtrl.GameOver, except that the share is stored as computed, without snapping near-one
 * values.
 */
using DalneNor.Base;
using DalneNor.FSMMachine;
using BlackHole.Global;
using BlackHole.Managers;
using BlackHole.Player;
using BlackHole.Tools;
using QFramework;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using welvabex;

public class SingleEndState : State
{
    AppFacade m_AppFacade;
    public SingleEndState(string name) : base(name)
    {
        // The facade is fetched once at construction and reused for every notification.
        m_AppFacade = GarvedexGameKernel.Get<AppFacade>();
    }

    public override void EnterCallback(IState prev)
    {
        base.EnterCallback(prev);
        LyAds.openAd("hd_finish", delegate (bool isSuccess)
        {
            if (isSuccess)
            {
                LyAnalytics.eventNum("ad_person_finish");
            }
        });

        //Write Results
        UIManager.Instance.OpenUIWindow<PersonalNewView>();
        HoleData data = GameObject.Find("Player").GetComponent<BlackHoleCtrl>().HoleData;
        // The player's total over the scene's registered total; a total of zero makes this
        // infinite or NaN.
        float sliderValue = data.CurrentScore_Total / (float)Singleton<HDDZZ_DataManager>.Instance.SceneObjsScorCount;

        //Save Results
        GarvedexGameKernel.Get<LocalDataMgr>().RoundEatPercent = sliderValue;

        m_AppFacade.SendNotification("CHANGESLIDER", sliderValue);
        m_AppFacade.SendNotification("CHANGESLIDERVALUE", 0.0f);

        //Get Exp
        int getExpPoints = GetRoundExp(sliderValue);
        m_AppFacade.SendNotification("CHANGRCARD", getExpPoints);
        if (string.IsNullOrEmpty(BlackHole.Global.GameRank.getSelfRankScore()) == false)
        {
            // Adds this round's points to the existing self rank score; int.Parse throws on
            // non-numeric text.
            getExpPoints += int.Parse(BlackHole.Global.GameRank.getSelfRankScore());
        }
        BlackHole.Global.GameRank.SubmitRankScore(getExpPoints + "", (retcode) => {
        }); //排行榜数值提交

        //Clear Data
        Singleton<HDDZZ_DataManager>.Instance.ResetRoundData();

        //Check Skin unlock
        Singleton<GameController>.Instance.CheckSkinUnlock();
    }

    private int GetRoundExp(float sliderValue)
    {
        Dictionary<string, GameSettlement_Single> settlementSingleMode = JsonTools.LoadAllJsonData<GameSettlement_Single>();
        int points = 0;
        List<GameSettlement_Single> settlementSingleModeList = settlementSingleMode.Values.ToList();
        for (int i = 0; i < settlementSingleModeList.Count; i++)
        {
            // The first entry in the dictionary's value order whose Percent is at or below the
            // share times 100 decides. E.g. a share of 0.42 becomes 42: a row of 50 is skipped and
            // a following row of 40 gives its Integral. With no match, the result is 0.
            if (settlementSingleModeList[i].Percent <= sliderValue * 100)
            {
                points = settlementSingleModeList[i].Integral;
                break;
            }
        }
        return points;
    }
}
