/*
 * Receives the ranking list for the classic results screen and adds one row per entry to
 * ClassicalNewEndView in list order. It uses only the view passed at construction.
 */
using System.Collections.Generic;
using BlackHole.GameData;
using DalneNor.Base;
using welvabex;
using UnityEngine;
using UnityEngine.UI;

public class ClassicalNewEndViewMediator : Mediator
{
    private ClassicalNewEndView m_ClassicalNewEndView;

    public ClassicalNewEndViewMediator(string mediatorName, object viewComponent = null) : base(mediatorName,
        viewComponent)
    {
        m_ClassicalNewEndView = (ClassicalNewEndView) viewComponent;
    }

    public void AddRankInfo(List<PlayerRankData> rankDatas)
    {
        // A null list adds nothing, and so does an empty one.
        if (rankDatas == null) return;
        for (int i = 0; i < rankDatas.Count; i++)
        {
            m_ClassicalNewEndView.AddRankInfo(rankDatas[i]);
        }
    }
}
