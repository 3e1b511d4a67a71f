/*
 * Passes HUD updates from the classic-mode commands on to ClassicalPlayView. The view comes from
 * the constructor. Whenever that reference is null, each forwarding method first finds the view
 * under UIManager at Fixed/ClassicalPlayView and keeps it for later calls.
 */
using welvabex;
using System.Collections.Generic;
using UnityEngine;

public class ClassicalPlayViewMediator : Mediator
{
    private ClassicalPlayView m_ClassicalPlayView;

    public ClassicalPlayViewMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        m_ClassicalPlayView = (ClassicalPlayView)viewComponent;
    }

    public void ChangGameCutDown(string value)
    {
        // The scene lookup runs only when no view was given or the view has been destroyed,
        // because Unity's == null also reports true for destroyed objects.
        if (m_ClassicalPlayView == null)
        {
            m_ClassicalPlayView = GameObject.Find("UIManager").transform.Find("Fixed/ClassicalPlayView").GetComponent<ClassicalPlayView>();
        }
        m_ClassicalPlayView.ChangGameCutDown(value);
    }

    public void ChangRankInfo(List<PlayerRankData> value)
    {
        if (m_ClassicalPlayView == null)
        {
            m_ClassicalPlayView = GameObject.Find("UIManager").transform.Find("Fixed/ClassicalPlayView").GetComponent<ClassicalPlayView>();
        }
        m_ClassicalPlayView.SetRankInfo(value);
    }

    public void ChangEatOther(EntryptInt value)
    {
        if (m_ClassicalPlayView == null)
        {
            m_ClassicalPlayView = GameObject.Find("UIManager").transform.Find("Fixed/ClassicalPlayView").GetComponent<ClassicalPlayView>();
        }
        // The EntryptInt is converted with an explicit int cast before it reaches the view.
        m_ClassicalPlayView.ChangEatOther((int)value);
    }
}
