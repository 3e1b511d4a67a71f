/*
 * Passes the prompt's two button actions on to ShowNewComment.
 */
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.Events;

public class ShowNewCommentMediator : Mediator
{
    ShowNewComment m_ShowNewComment;
    public ShowNewCommentMediator(string mediatorName, object viewComponent = null):base(mediatorName,viewComponent)
    {
        m_ShowNewComment = (ShowNewComment)viewComponent;
    }
    public void SetEvent(UnityAction goEvent, UnityAction noEvent)
    {
        // Without a view, this finds it under UIManager at TopBar/ShowComment and keeps it for
        // later calls.
        if (m_ShowNewComment == null)
        {
            m_ShowNewComment = GameObject.Find("UIManager").transform.Find("TopBar/ShowComment").GetComponent<ShowNewComment>();
        }
        m_ShowNewComment.SetEvent(goEvent, noEvent);
    }
}
