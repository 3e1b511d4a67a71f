/*
 * Numbers one cone row and moves it ahead when the player passes. Awake finds the two cone number
 * labels next to this object, reads the row's index from its grandparent's name, shows that index
 * plus one, and counts the rows. When the player leaves the trigger, the number jumps ahead by the
 * row count. NORNEREN_BarrierControl.Run then turns another row back on, and this row hides
 * itself. ResetIndex restores the first number.
 */
using DG.Tweening;
using UnityEngine;

public class NORNEREN_AddRushScore : MonoBehaviour
{
    public TextMesh m_leftTextMesh;
    public TextMesh m_RightTextMesh;
    public string m_curIndex;
    public int m_totalNum;
    private string startName;
    public GameObject parent;
    // Use this for initialization
    void Awake()
    {

        m_leftTextMesh = transform.parent.Find("cone_L/cone/Num").GetComponent<TextMesh>();
        m_RightTextMesh = transform.parent.Find("cone_R/cone/Num").GetComponent<TextMesh>();
        parent = transform.parent.parent.gameObject;
        m_curIndex = transform.parent.parent.name;
        // The grandparent's name must parse as an integer; a row named "4" shows 5.
        m_curIndex = (int.Parse(m_curIndex) + 1).ToString();
        startName = m_curIndex;
        // The number of sibling rows becomes the step added on each pass.
        m_totalNum = transform.parent.parent.parent.childCount;
        SetNum(m_curIndex);
    }
    public void SetNum(string num)
    {
        if (m_leftTextMesh != null)
        {
            m_leftTextMesh.text = num;
        }
        if (m_RightTextMesh != null)
        {
            m_RightTextMesh.text = num;
        }
    }
    public void ResetIndex()
    {
        m_curIndex = startName;
        SetNum(startName);
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "PlayerControl")
        {
            // Each pass moves the number on by the row count, so every lap of a recycled row reads
            // the next number ahead (e.g. 5, then 65, then 125).
            m_curIndex = (int.Parse(m_curIndex) + m_totalNum).ToString();
            SetNum(m_curIndex);
            NORNEREN_BarrierControl.instance.Run();
            parent.SetActive(false);
        }
    }
}
