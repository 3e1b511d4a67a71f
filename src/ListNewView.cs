/*
 * Shows the leaderboard. On open it fetches the rank list, lets the mediator add one cloned row
 * per entry through OnValueAdd, and fills the fixed row for the player from GameRank's self data.
 * Rows are clones of the "case" template, kept in GoList so the close button can destroy them.
 */
using System.Collections.Generic;
using BlackHole.Managers;
using DalneNor.Base;
using welvabex;
using BlackHole.Global;
using GameRank = BlackHole.Global.GameRank;
using UnityEngine;
using UnityEngine.UI;

public class ListNewView : UIWindowBase
{
    public GameObject Inist;
    public Transform Content;
    public Button allclose_Button;
    public GameObject MyRankInfo;
    public SetRankInfo SelfSetRankInfo;
    private ListNewViewMediator m_ListNewViewMediator;
    public List<GameObject> GoList = new List<GameObject>();
    public override void OnInit()
    {
        m_ListNewViewMediator  = new ListNewViewMediator(typeof(ListNewViewMediator).Name, this);
        Inist                  = transform.Find("ScrollView/Viewport/case").gameObject;
        Content                = transform.Find("ScrollView/Viewport/Content").transform;
        allclose_Button        = transform.Find("allclose_Button").GetComponent<Button>();
        MyRankInfo             = transform.Find("mine-case").gameObject;
        SelfSetRankInfo        = MyRankInfo.GetComponent<SetRankInfo>();
    }

    public override void OnOpen()
    {
        allclose_Button.onClick.AddListener(CloseBtnEvent);
        List<RankItem> gameRankUserInfos = GameRank.GetRankInfo();
        m_ListNewViewMediator.SetRankValue(gameRankUserInfos);
        RankItem userRank = new RankItem();
        userRank.rankId  = GameRank.GetSelfRankId();
        UserInfo userInfo     = GameRank.GetSelfInfo();
        userRank.score   = welvabex.GameRank.getSelfRankScore(AppConst.mode_id, "all");
        userRank.userName     = userInfo.userName;
        userRank.headImgUrl     = userInfo.headImgUrl;
        
       
        SelfSetRankInfo.SetInfo(userRank);
    }

    private void CloseBtnEvent()
    {
        m_ListNewViewMediator.CloseBtnEvent();
        // Destroys the cloned rows and empties GoList so the next OnOpen starts with no rows.
        for (int i = 0; i < GoList.Count; i++)
        {
            Destroy(GoList[i]);
        }

        GoList.Clear();
    }

    public override void OnClose()
    {
        allclose_Button.onClick.RemoveAllListeners();
    }

    public void OnValueAdd(RankItem gameRankUserInfo)
    {
        // The clone is activated so it shows even if the template is hidden. The scale is reset
        // because SetParent keeps world scale by default, which can change the local scale.
        var go      = Object.Instantiate(Inist);
        go.SetActive(true);
        go.GetComponent<SetRankInfo>().SetInfo(gameRankUserInfo);
        go.transform.SetParent(Content);
        go.transform.localScale = Vector3.one;
        GoList.Add(go);
    }
}
