/*
 * Forwards HUD counter updates to BattlePlayView. It uses the view given at construction, or, when
 * that is null, the window found at GameUI/BattlePlayView under the UIManager object, which it
 * then keeps for later calls.
 */
using DalneNor.Base;
using UnityEngine;
using UnityEngine.UI;

public class BattlePlayViewMedaitor : Mediator
{
    BattlePlayView m_BattlePlayView;

    public BattlePlayViewMedaitor(string mediatorName, object viewComponent = null) : base(mediatorName,
        viewComponent)
    {
        m_BattlePlayView = (BattlePlayView) viewComponent;
    }

    public void ChangePlayerKill(int value)
    {
        if (m_BattlePlayView == null)
        {
            // The lookup result is stored in the field checked above, so a successful search
            // happens only once.
            m_BattlePlayView = GameObject.Find("UIManager").transform.Find("GameUI/BattlePlayView").GetComponent<BattlePlayView>();
        }

        m_BattlePlayView.ChangePlayerKill(value);
    }

    public void ChangeLastHole(int value)
    {
        if (m_BattlePlayView == null)
        {
            m_BattlePlayView = GameObject.Find("UIManager").transform.Find("GameUI/BattlePlayView").GetComponent<BattlePlayView>();
        }

        m_BattlePlayView.ChangeLastHole(value);
    }
}
