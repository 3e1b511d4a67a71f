/*
 * A two-state tab button. SetActivity shows "selecticon", hides "notselecticon" and disables the
 * UIButton. SetNotActivity reverses all three. The child lookups happen on the first call to
 * either method, so both work before the component's own startup callbacks have run.
 */
using UnityEngine;

public class NORNEREN_CustomToggle : MonoBehaviour
{
    private GameObject m_notselecticon;
    private GameObject m_selecticon;
    public bool m_activityState = false;
    public UIButton m_uibutton;
    public void SetActivity()
    {
        // The lookup runs only while both icons are still null, which is only before the first
        // call.
        if (m_notselecticon == null && m_selecticon == null)
        {
            m_notselecticon = transform.Find("notselecticon").gameObject;
            m_selecticon = transform.Find("selecticon").gameObject;
            m_uibutton = transform.GetComponent<UIButton>();
        }
        m_activityState = true;
        m_notselecticon.SetActive(false);
        m_selecticon.SetActive(true);
        m_uibutton.enabled = false;
    }
    public void SetNotActivity()
    {
        if (m_notselecticon == null && m_selecticon == null)
        {
            m_notselecticon = transform.Find("notselecticon").gameObject;
            m_selecticon = transform.Find("selecticon").gameObject;
            m_uibutton = transform.GetComponent<UIButton>();
        }
        m_activityState = false;
        m_notselecticon.SetActive(true);
        m_selecticon.SetActive(false);
        m_uibutton.enabled = true;
    }
}
