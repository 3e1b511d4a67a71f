/*
 * Relays defeat-screen updates to BattleFailEndView. It keeps the view passed at construction. If
 * that view is null, it finds the window under the UIManager object at GameUI/BattleFailEndView on
 * first use and caches it for all three setters.
 */
using BlackHole.Battle;
using BlackHole.GameData;
using DalneNor.Base;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

public class BattleFailEndViewMediator : Mediator
{
    BattleFailEndView m_BattleFailEndView;

    public BattleFailEndViewMediator(string mediatorName, object viewComponent = null) : base(mediatorName,
        viewComponent)
    {
        // A viewComponent of any other type makes this cast throw. A null one passes through and
        // leads to the scene lookup in the setters.
        m_BattleFailEndView = (BattleFailEndView) viewComponent;
    }

    public void ChangePlayerRank(int value)
    {
        if (m_BattleFailEndView == null)
        {
            // GameObject.Find returns null when no active object named UIManager exists, and then
            // the .transform access throws.
            m_BattleFailEndView = GameObject.Find("UIManager").transform.Find("GameUI/BattleFailEndView")
                .GetComponent<BattleFailEndView>();
        }

        m_BattleFailEndView.ChangePlayerRank(value);
    }

    public void ChangePlayerXp(int value)
    {
        if (m_BattleFailEndView == null)
        {
            m_BattleFailEndView = GameObject.Find("UIManager").transform.Find("GameUI/BattleFailEndView")
                .GetComponent<BattleFailEndView>();
        }

        m_BattleFailEndView.ChangePlayerXp(value);
    }

    public void ChangeKillName(string value)
    {
        if (m_BattleFailEndView == null)
        {
            m_BattleFailEndView = GameObject.Find("UIManager").transform.Find("GameUI/BattleFailEndView")
                .GetComponent<BattleFailEndView>();
        }

        m_BattleFailEndView.ChangeKillName(value);
    }
}
