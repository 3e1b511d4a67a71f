/*
 * Keeps a fixed number of diamonds active among this object's children. Start leaves the first
 * ActivityCount (20) on and hides the rest in a spare list. SetUnActivity hides a collected
 * diamond and turns on a random spare in its place. The collected one then joins the spares, so
 * both list sizes stay the same.
 */
using System.Collections.Generic;
using UnityEngine;

public class NORNEREN_DiamondControl : MonoBehaviour
{
    public static NORNEREN_DiamondControl Instance = null;
    private int m_curIndex = 0;
    public int ActivityCount = 20;
    public List<GameObject> m_activityDiamonds = new List<GameObject>();
    public List<GameObject> m_unactivityDiamonds = new List<GameObject>();
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // The first ActivityCount children stay active.
            if (m_curIndex < ActivityCount)
            {
                m_activityDiamonds.Add(transform.GetChild(i).gameObject);
                m_curIndex++;
            }
            else 
            {
                transform.GetChild(i).gameObject.SetActive(false);
                m_unactivityDiamonds.Add(transform.GetChild(i).gameObject);
            }
        }
    }
    public void SetUnActivity(GameObject go)//设置不激活 死亡的钻石更换新位置
    {
        go.SetActive(false);
        m_activityDiamonds.Remove(go);
        // The spare is picked before the collected diamond joins the list, so the same diamond
        // never reappears at once. At least one spare must exist, or index 0 is out of range.
        GameObject newgo = m_unactivityDiamonds[UnityEngine.Random.Range(0,m_unactivityDiamonds.Count)];
        newgo.SetActive(true);
        m_unactivityDiamonds.Remove(newgo);
        m_activityDiamonds.Add(newgo);
        m_unactivityDiamonds.Add(go);
    }
}
