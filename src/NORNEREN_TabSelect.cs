/*
 * Switches between two tabs. Each button makes its tab current, toggles the two TabContent object
 * lists and slides both tab roots with DOTween; clicking the tab that is already current does
 * nothing. TabContent moves its SetAnimation transform along x over 0.5 s, either from one side in
 * to 0 or from 0 out to one side.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

using welvabex;


public class NORNEREN_TabSelect : MonoBehaviour
{
    public enum CurTab
    {
        one=0,
        two=1,
    }

    public UIButton ButtonOne;
    public UIButton ButtonTwo;

    public CurTab m_curTab;

    public TabContent TabOne=new TabContent();
    public TabContent TabTwo=new TabContent();

    private void Start()
    {
        // Tab two starts one width (2160) to the left, where SetNoActivityAnimation(false) also
        // leaves it.
        TabTwo.SetAnimation.localPosition = new Vector3(-2160, 0, 0);
        ButtonOne.onClick.Add(new EventDelegate(() =>
        {
            if (m_curTab== CurTab.one)
            {
                return;
            }
            m_curTab = CurTab.one;
            TabOne.SetActivity();
            TabOne.SetActivityAnimation(true);

            TabTwo.SetNoActivity();
            TabTwo.SetNoActivityAnimation(false);
        }));

        ButtonTwo.onClick.Add(new EventDelegate(() =>
        {
            if (m_curTab == CurTab.two)
            {
                return;
            }
            // Switching to tab two slides tab one from 0 to +2160 and tab two from -2160 to 0, so
            // both move right; ButtonOne mirrors this to the left.
            m_curTab = CurTab.two;
            TabOne.SetNoActivity();
            TabOne.SetNoActivityAnimation(true);

            TabTwo.SetActivity();
            TabTwo.SetActivityAnimation(false);
        }));

        TabOne.SetActivity();
        TabTwo.SetNoActivity();
    }
}

[System.Serializable]
public class TabContent
{
    public Transform SetAnimation;

    /// <summary>
    /// Slide distance in local units; Start's fixed -2160 offset for tab two matches this default.
    /// </summary>
    public float width = 2160;

    public List<GameObject> ActivityList = new List<GameObject>();
    public List<GameObject> NoActivityList = new List<GameObject>();

    /// <summary>
    /// 添加特效
    /// </summary>
    /// <param name="right">true==向右移动</param>
    public void SetActivityAnimation(bool right)
    {
        // Jumps to +width or -width, then tweens x back to 0; only x is animated, and y and z are
        // forced to 0.
        SetAnimation.localPosition = new Vector3(right ? width : -width, 0, 0);
        DOTween.To(() => SetAnimation.localPosition.x, (float value) =>
        {
            SetAnimation.localPosition = new Vector3(value, 0, 0);
        } , 0, 0.5f);
    }

    /// <summary>
    /// 取消动效
    /// </summary>
    /// <param name="right">true==向右移动</param>
    public void SetNoActivityAnimation(bool right)
    {
        // Snaps to 0 first, then tweens out to +width when right is true and to -width otherwise.
        SetAnimation.localPosition = new Vector3(0, 0, 0);
        DOTween.To(() => SetAnimation.localPosition.x, (float value) =>
        {
            SetAnimation.localPosition = new Vector3(value, 0, 0);
        }, right?width:-width, 0.5f);
    }

    public void SetActivity()
    {
        for (int i = 0; i < ActivityList.Count; i++)
        {
            ActivityList[i].SetActive(true);
        }
        for (int i = 0; i < NoActivityList.Count; i++)
        {
            NoActivityList[i].SetActive(false);
        }
    }

    public void SetNoActivity()
    {
        for (int i = 0; i < ActivityList.Count; i++)
        {
            ActivityList[i].SetActive(false);
        }
        for (int i = 0; i < NoActivityList.Count; i++)
        {
            NoActivityList[i].SetActive(true);
        }
    }
}
