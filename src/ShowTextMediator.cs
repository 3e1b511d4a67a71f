/*
 * Passes each show request from the ShowText commands on to the ShowText window. The view comes
 * from the constructor argument. If that is null, the window is looked up under "UIManager" at
 * "PopUp/ShowText" on first use and cached, so every method needs that object path to exist when
 * it runs.
 */
using UnityEngine;
using welvabex;
public class ShowTextMediator : Mediator
{
    ShowText m_ShowText;
    public ShowTextMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // The cast throws if a non-null view of another type is passed; null is allowed and
        // resolved later.
        m_ShowText = (ShowText)viewComponent;
    }
    public void ShowHoleLevelTitle(int value)
    {
        if (m_ShowText == null)
        {
            m_ShowText = GameObject.Find("UIManager").transform.Find("PopUp/ShowText").GetComponent<ShowText>();
        }
        m_ShowText.ShowHoleLevelTitle(value);
    }
    public void ShowAddScore(int value)
    {
        if (m_ShowText == null)
        {
            m_ShowText = GameObject.Find("UIManager").transform.Find("PopUp/ShowText").GetComponent<ShowText>();
        }
        m_ShowText.ShowAddScore(value);
    }
    public void ShowKillRecord(string value)
    {
        if (m_ShowText == null)
        {
            m_ShowText = GameObject.Find("UIManager").transform.Find("PopUp/ShowText").GetComponent<ShowText>();
        }
        m_ShowText.ShowKillRecord(value);
    }

    public void ShowKillStreakTitle(EntryptInt value)
    {
        if (m_ShowText == null)
        {
            m_ShowText = GameObject.Find("UIManager").transform.Find("PopUp/ShowText").GetComponent<ShowText>();
        }
        m_ShowText.ShowKillStreakTitle(value);
    }

    public void ShowSkinUnLock(string value)
    {
        if (m_ShowText == null)
        {
            m_ShowText = GameObject.Find("UIManager").transform.Find("PopUp/ShowText").GetComponent<ShowText>();
        }
        m_ShowText.ShowSkinUnLock(value);
    }
}
