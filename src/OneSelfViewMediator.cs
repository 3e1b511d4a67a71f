/*
 * Forwards countdown text and slider values to OneSelfView, looking the view up under the
 * UIManager object at "Fixed/OneSelfView" whenever no view reference is held.
 */
using Multiplayer;
using UnityEngine;
using welvabex;

public class OneSelfViewMediator : Mediator
{
    private OneSelfView m_OneSelfView;
    
    
    public OneSelfViewMediator(string mediatorName, object viewComponent = null): base(mediatorName, viewComponent)
    {
        m_OneSelfView = (OneSelfView)viewComponent;
    }

    
    public void ChangeGameCutDown(string value)
    {
        if (m_OneSelfView == null)
        {
            m_OneSelfView = GameObject.Find("UIManager").transform.Find("Fixed/OneSelfView").GetComponent<OneSelfView>();
        }
        
        m_OneSelfView.ChangeGameCutDown(value);
    }
    
    public void ChangeSliderValue(float value)
    {
        if (m_OneSelfView == null)
        {
            m_OneSelfView = GameObject.Find("UIManager").transform.Find("Fixed/OneSelfView").GetComponent<OneSelfView>();
        }
        
        m_OneSelfView.ChangeSliderValue(value);
    }
}
