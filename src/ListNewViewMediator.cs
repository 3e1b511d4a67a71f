/*
 * Passes each leaderboard entry to ListNewView.OnValueAdd in list order and closes that window on
 * request.
 */
using System.Collections.Generic;
using BlackHole.Managers;
using UnityEngine;
using welvabex;

public class ListNewViewMediator : Mediator
{
    public ListNewView m_ListNewView;
    public ListNewViewMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        m_ListNewView = (ListNewView)viewComponent;
    }
    
    public void SetRankValue(List<RankItem> rankItems)
    {
        // A null list adds no rows, and so does an empty one.
        if (rankItems == null)
        {
            return;
        }
        
        for (int i = 0; i < rankItems.Count; i++)
        {
            m_ListNewView.OnValueAdd(rankItems[i]);
        }
        
    }
    
    public void CloseBtnEvent()
    {
        UIManager.Instance.CloseUIWindow<ListNewView>();
        SoundManager.Instance.PlayButton();
    }
}
