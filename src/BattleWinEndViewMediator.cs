/*
 * Relays victory-screen rank and points updates to BattleWinEndView, using the view given at
 * construction or finding it when that is null. Its lookup path is Normal/BattleWinEndView under
 * UIManager, not the GameUI path the defeat and HUD mediators use.
 */
using BlackHole.Battle;
using DalneNor.Base;
using UnityEngine;
using UnityEngine.UI;

public class BattleWinEndViewMediator : Mediator
{
    BattleWinEndView m_BattleWinEndView;

    public BattleWinEndViewMediator(string mediatorName, object viewComponent = null) : base(mediatorName,
        viewComponent)
    {
        m_BattleWinEndView = (BattleWinEndView) viewComponent;
    }

    public void ChangePlayerRank(int value)
    {
        if (m_BattleWinEndView == null)
        {
            // Cached after the first successful lookup, so later setters skip the scene search.
            m_BattleWinEndView = GameObject.Find("UIManager").transform.Find("Normal/BattleWinEndView")
                .GetComponent<BattleWinEndView>();
        }

        m_BattleWinEndView.ChangePlayerRank(value);
    }

    public void ChangePlayerXp(int value)
    {
        if (m_BattleWinEndView == null)
        {
            m_BattleWinEndView = GameObject.Find("UIManager").transform.Find("Normal/BattleWinEndView")
                .GetComponent<BattleWinEndView>();
        }

        m_BattleWinEndView.ChangePlayerXp(value);
    }
}
