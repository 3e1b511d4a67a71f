/*
 * Forwards slider and points updates from the commands to the PersonalNewView that was passed at
 * construction.
 */
using PureMVC.Patterns;
using UnityEngine;

public class PersonalNewViewMediator : Mediator
{
    public PersonalNewView m_PersonalNewView;
    public PersonalNewViewMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        m_PersonalNewView = (PersonalNewView)viewComponent;
    }


    public void ChangeSlider(float value)
    {
        // If no view was passed, the view is looked up under the UIManager object at
        // Normal/PersonalView and kept for later calls; the call throws if UIManager is not found.
        if (m_PersonalNewView == null)
        {
            m_PersonalNewView = GameObject.Find("UIManager").transform.Find("Normal/PersonalView").GetComponent<PersonalNewView>();
        }
        m_PersonalNewView.ChangeSlider(value);
    }
    public void ChangeCard(int value)
    {
        // Uses the same one-time lookup as ChangeSlider.
        if (m_PersonalNewView == null)
        {
            m_PersonalNewView = GameObject.Find("UIManager").transform.Find("Normal/PersonalView").GetComponent<PersonalNewView>();
        }
        m_PersonalNewView.ChangeCard(value);
    }
}
