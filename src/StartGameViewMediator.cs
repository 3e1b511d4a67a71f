/*
 * Passes countdown values to StartGameView. It uses the constructor's view or, if that is null,
 * the one found at "UIManager/PopUp/StartGameView", which it then caches.
 */
using UnityEngine;

public class StartGameViewMediator : Mediator
{
    StartGameView m_StartGameView;
    public StartGameViewMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        m_StartGameView = (StartGameView)viewComponent;
    }

    public void ChangCutDown(int value)
    {
        if (m_StartGameView == null)
        {
            m_StartGameView = GameObject.Find("UIManager").transform.Find("PopUp/StartGameView").GetComponent<StartGameView>();
        }
        m_StartGameView.ChangeCutDown(value);
    }

}
