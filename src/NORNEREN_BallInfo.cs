/*
 * Drives one skin icon in the skin panel. SetInfo fills the icon from a BallObj, shows or hides
 * the lock overlay and attaches a click handler. Clicking a locked skin, or the skin already
 * selected, opens NORNEREN_SkinLockPanel; clicking any other skin asks the owning
 * NORNEREN_CreateSkinList to select it. SetSelect and SetNotSelect show or hide the highlight, and
 * m_curSelectState makes repeated calls do nothing. BallObj is the plain data each icon carries.
 */
using UnityEngine;

//控制皮肤面板皮肤图标显示
public class NORNEREN_BallInfo : MonoBehaviour
{
    public GameObject unlock;
    public GameObject lockball;
    public GameObject notlock;
    public GameObject select;
    private NORNEREN_CreateSkinList m_ParentCreateSkinList;
    private UIButton m_button;
    private bool m_curSelectState = false;//表示当前选中状态
    public BallObj m_BallObj;
    void Awake()
    {
        unlock = transform.Find("unlock").gameObject;
        lockball = transform.Find("lock").gameObject;
        notlock = transform.Find("notlock").gameObject;
        // The highlight is a child of the unlocked icon, so it shows only while "unlock" is
        // active.
        select = transform.Find("unlock/Sprite").gameObject;
        m_button = transform.GetComponent<UIButton>();
        m_BallObj = new BallObj();
        unlock.SetActive(false);
        lockball.SetActive(false);
        notlock.SetActive(false);
        select.SetActive(false);
    }

    public void SetInfo(BallObj ball, NORNEREN_CreateSkinList parentCreateSkinList)
    {
        m_BallObj = ball;
        unlock.GetComponent<UISprite>().spriteName = ball.m_sprite;
        unlock.GetComponent<UISprite>().MakePixelPerfect();
        // NORNEREN_CreateSkinList builds every BallObj with m_isSelect false and selects
        // afterwards, so this branch does not run for icons built there.
        if (ball.m_isSelect)
        {
            parentCreateSkinList.SetCurSelect(this);
            m_curSelectState = true;
        }
        unlock.SetActive(true);
        if (ball.m_isLock)
        {
            lockball.SetActive(true);
        }
        else
        {
            lockball.SetActive(false);
        }
        m_ParentCreateSkinList = parentCreateSkinList;
        // Each SetInfo call adds one more click listener to the button.
        m_button.onClick.Add(new EventDelegate(() =>
        {
            // The lock flag is read from the ball captured here; m_BallObj holds the same object
            // once SetInfo has run.
            if (ball.m_isLock)//如果皮肤是锁住的状态 弹出对应解锁面板
            {
                NORNEREN_SkinLockPanel.m_instance.SetInfo(m_BallObj);
            }
            else
            {
                // A second click on the skin already in use opens the panel rather than selecting
                // it again.
                if (m_ParentCreateSkinList.m_curSelectBallSkin == this)
                {
                    NORNEREN_SkinLockPanel.m_instance.SetInfo(m_BallObj);
                }
                else
                {
                    m_ParentCreateSkinList.SetCurSelect(this);
                }
            }
        }));
    }
    public void SetSelect()
    {
        if (!m_curSelectState)
        {
            select.SetActive(true);
            m_curSelectState = true;
        }
    }
    public void SetNotSelect()
    {
        if (m_curSelectState)
        {
            select.SetActive(false);
            m_curSelectState = false;
        }
    }
}
public class BallObj
{
    public string m_name = "null";//皮肤的名称
    public string m_sprite;//皮肤的贴图
    public bool m_isSelect;//是否是当前选中的皮肤
    public bool m_isLock;//皮肤是否锁住
    public string m_unlockCondition;//皮肤解锁条件
}
