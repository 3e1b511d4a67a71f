/*
 * Keeps a ring of cone rows under this object. Start lists the children in order and hides the
 * last 50. Each Run turns on the next hidden row, wrapping by the child count, and adds 10 to the
 * score. Rows hide themselves when passed, so the same rows are reused.
 */
using System.Collections.Generic;
using UnityEngine;

public class NORNEREN_BarrierControl : MonoBehaviour
{
    public static NORNEREN_BarrierControl instance = null;
    public int m_count;
    public List<GameObject> m_barrierList = new List<GameObject>();
    public int index = 0;
    /// <summary>
    /// Start needs at least this many children, or the index in the hiding loop goes negative.
    /// </summary>
    private int m_unActivityCount = 50;//表示横排锥桶的个数
    void Start()
    {
        instance = this;
        m_count = transform.childCount;
        for (int i = 0; i < m_count; i++)
        {
            m_barrierList.Add(transform.GetChild(i).gameObject);
        }
        for (int i = 1; i <= m_unActivityCount; i++)
        {
            m_barrierList[m_count - i].SetActive(false);
        }
    }
    public void Run()
    {
        index = index + 1;
        // With 60 rows, the first Run shows row 10, then 11 and so on; after row 59 it wraps to 0.
        m_barrierList[(m_count - m_unActivityCount + (index - 1)) % m_count].SetActive(true);
        NORNEREN_MonoSingleton<GameControl>.GetInstance.AddZAWScroe(10);
    }
}
