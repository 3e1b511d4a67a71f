/*
 * Forwards progress values to LoadingNewView, finding the view under the UIManager object at
 * "PopUp/LoadingView" when no view reference is held.
 */
using UnityEngine;
using welvabex;

public class LoadingNewViewMediator : Mediator
{
    private LoadingNewView m_LoadingNewView;
    public LoadingNewViewMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        m_LoadingNewView = (LoadingNewView) viewComponent;
    }
    
    public void ChangeLoadingProgress(float value)
    {
        if (m_LoadingNewView == null)
        {
            m_LoadingNewView = GameObject.Find("UIManager").transform.Find("PopUp/LoadingView").GetComponent<LoadingNewView>();
        }
        
        m_LoadingNewView.ChangeLoadingProgress(value);
    }
}
