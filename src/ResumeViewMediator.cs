/*
 * Relays countdown and name updates to ResumeView, using the view that was passed at construction.
 */
using PureMVC.Patterns;
using UnityEngine;

public class ResumeViewMediator : Mediator
{
    private ResumeView m_ResumeView;
    public ResumeViewMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        m_ResumeView = (ResumeView)viewComponent;
    }
    public void ChangeCutDown(int value)
    {
        // Without a view, this finds it under UIManager at Normal/ResumeView and keeps it, so
        // later calls skip the lookup.
        if (m_ResumeView == null)
        {
            m_ResumeView = GameObject.Find("UIManager").transform.Find("Normal/ResumeView").GetComponent<ResumeView>();
        }
        m_ResumeView.ChangeCutDown(value);
    }
    public void EatNameChange(string value)
    {
        if (m_ResumeView == null)
        {
            m_ResumeView = GameObject.Find("UIManager").transform.Find("Normal/ResumeView").GetComponent<ResumeView>();
        }
        m_ResumeView.EatNameChange(value);
    }
}
