using DG.Tweening;
using UnityEngine;

/// <summary>
/// Floating tips over the game: a cheer word ("WordTip") and a score tip such as "+ 30" ("Tip"),
/// each shown for a moment. The panel registers itself as GameControl.myTip.
/// </summary>
public class NORNEREN_TipPanel : NORNEREN_UIBase
{
    private const float ShowTime = 1.5f;

    private UILabel m_wordTip;
    private UILabel m_tip;
    private int m_wordTipCount;
    private int m_tipCount;

    public override void Initialize()
    {
        m_wordTip = transform.Find("WordTip").GetComponent<UILabel>();
        m_tip = transform.Find("Tip").GetComponent<UILabel>();
        m_wordTip.gameObject.SetActive(false);
        m_tip.gameObject.SetActive(false);
        NORNEREN_MonoSingleton<GameControl>.GetInstance.myTip = this;
    }

    public void ShowWordTip(string word)
    {
        ShowWordTip(word, Color.white);
    }

    public void ShowWordTip(string word, Color color)
    {
        m_wordTip.text = word;
        m_wordTip.color = color;
        Pop(m_wordTip, ++m_wordTipCount, () => m_wordTipCount);
    }

    public void ShowTip(string text)
    {
        m_tip.text = text;
        Pop(m_tip, ++m_tipCount, () => m_tipCount);
    }

    /// <summary>Shows the label and hides it after ShowTime; a newer tip restarts the time.</summary>
    private void Pop(UILabel label, int count, System.Func<int> lastCount)
    {
        label.gameObject.SetActive(true);
        DOTween.Sequence().InsertCallback(ShowTime, () =>
        {
            if (label != null && lastCount() == count)
            {
                label.gameObject.SetActive(false);
            }
        });
    }

    public override void RegistEvent()
    {
    }

    public override void UnRegistEvent()
    {
    }

    public override void UnInitialize()
    {
    }
}
