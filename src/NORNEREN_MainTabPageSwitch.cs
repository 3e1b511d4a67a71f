/*
 * Slides one main-tab page out and the next in through the UI manager, using two side positions
 * fixed at construction. When dir is true, the old page moves from centre to the left and the new
 * one enters from the right. When false, both moves are mirrored.
 */
using UnityEngine;

public class NORNEREN_MainTabPageSwitch
{
    private NORNEREN_UIBase m_lastUIBase;
    private NORNEREN_UIBase m_nexUIBase;

    private Vector3 m_leftPos = Vector3.zero;
    private Vector3 m_rightPos = Vector3.zero;

    /// <summary>
    /// 构造方法
    /// </summary>
    public NORNEREN_MainTabPageSwitch(Vector3 leftPos, Vector3 rightPos)
    {
        this.m_leftPos = leftPos;
        this.m_rightPos = rightPos;
    }

    /// <summary>
    /// 切换
    /// </summary>
    /// <param name="lastUI">上一个UI</param>
    /// <param name="nextUI">下一个UI</param>
    /// <param name="duration">持续时间</param>
    /// <param name="dir">动画方向</param>
    public void SwitchPage(UINameEnum lastUI, UINameEnum nextUI, float duration, bool dir)
    {
        if (dir)
        {
            // Hide and show use the same duration, so the two pages move together.
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.HideUI(lastUI, null, Vector3.zero, m_leftPos, duration);
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(nextUI, false, null, m_rightPos, Vector3.zero, duration);
        }
        else
        {
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.HideUI(lastUI, null, Vector3.zero, m_rightPos, duration);
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(nextUI, false, null, m_leftPos, Vector3.zero, duration);
        }
    }
}
