/*
 * Base class for UI panels that the UI manager instantiates from prefabs. Unity's Awake calls the
 * subclass's Initialize, Start calls its RegistEvent, and DestorySelf calls UnRegistEvent before
 * destroying the panel object. Show and Hide toggle that object's active state and track it in
 * IsShow, returning early when the panel is already in the requested state.
 */
using QFramework;
using UnityEngine;
using QRNamespace;
using NORNEREN.Script.Tile.mouse;
using NORNEREN.Script.Miaobi;
using UnityEngine.UI;

/// <summary>
/// Parameterless callbacks; Show stores one in m_showCB and Hide stores one in m_hideCB for
/// subclasses to use.
/// </summary>
public delegate void ShowCB();

public delegate void HideCB();

public abstract class NORNEREN_UIBase : MonoBehaviour, NORNEREN_IInitialize
{
    //是否为常驻UI,常驻ui不会被销毁
    private bool m_isResident;
    private GameObject m_gameObject;
    private bool m_isShow;
    protected UINameEnum m_thisUINameEnum;
    protected float m_deletyTime;
    protected ShowCB m_showCB;
    protected HideCB m_hideCB;

    public virtual void Awake()
    {
        // Awake runs inside Instantiate, before the manager assigns mGameObject and
        // ThisUINameEnum, so Initialize overrides cannot rely on those fields.
        this.Initialize();
    }

    public virtual void Start()
    {
        this.RegistEvent();
    }


    public bool IsResident {
        get { return m_isResident; }
        set { m_isResident = value; }
    }
    public GameObject mGameObject {
        set { m_gameObject = value; }
    }

    public bool IsShow {
        get { return m_isShow;}
    }

    public UINameEnum ThisUINameEnum {
        set { m_thisUINameEnum = value;  }
    }

    /// <summary>
    /// 显示一个面板
    /// </summary>
    /// <param name="isResident">是否为常驻面板</param>
    public virtual void Show(bool isResident)
    {
        // A repeat Show on a visible panel returns here, so its resident flag keeps the value from
        // the first Show.
        if (m_isShow)
        {
            return;
        }

        IsResident = isResident;
        m_gameObject.SetActive(true);
        m_isShow = true;
    }

    /// <summary>
    /// 显示一个面板
    /// </summary>
    /// <param name="isResident">是否为常驻面板</param>
    /// <param name="showCB">显示的回调函数</param>
    public virtual void Show(bool isResident, ShowCB showCB)
    {
        Show(isResident);
        // The callback is stored even when the panel was already showing and the call above
        // returned early.
        m_showCB = showCB;
    }

    /// <summary>
    /// 显示一个面板
    /// </summary>
    /// <param name="isResident">是否为常驻面板</param>
    /// <param name="showCB">显示的回调函数</param>
    /// <param name="args">其他参数</param>
    public virtual void Show(bool isResident, ShowCB showCB, params object[] args)
    {
        // The args are not passed on; subclasses that need them override this overload.
        if (showCB == null) Show(isResident); else Show(isResident, showCB);
    }

    /// <summary>
    /// 隐藏一个面板
    /// </summary>
    public virtual void Hide(HideCB hideCB = null, float deletyTime = 0)
    {
        if (!m_isShow)
        {
            return;
        }

        // Logs and returns with IsShow still true, so later Hide calls reach this check again.
        if (m_gameObject == null || !m_gameObject.activeSelf)
        {
            Debug.Log(this.GetType() + " is null or is activity false");
            return;
        }

        m_gameObject.SetActive(false);
        m_isShow = false;
        // The base class only stores the callback and delay; subclasses such as
        // NORNEREN_UITweenPosPanel act on them.
        m_hideCB = hideCB;
        m_deletyTime = deletyTime;
    }

    /// <summary>
    ///  隐藏一个面板
    /// </summary>
    /// <param name="hideCB">隐藏后的回调函数</param>
    /// <param name="deletyTime">多长时间回调函数</param>
    /// <param name="args">其他参数</param>
    public virtual void Hide(HideCB hideCB, float deletyTime, params object[] args)
    {
        Hide(hideCB, deletyTime);
    }

    /// <summary>
    /// 销毁自己
    /// </summary>
    public virtual void DestorySelf()
    {
        // Unregisters first, while the panel object still exists.
        UnRegistEvent();
        Destroy(m_gameObject);
    }

    /// <summary>
    /// 隐藏自己
    /// </summary>
    protected virtual void HideSelf()
    {
        // Goes through the manager, which finds this panel by m_thisUINameEnum and calls
        // Hide(hideCB, 0) on it.
        NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.HideUI(m_thisUINameEnum);
    }

    /// <summary>
    /// 播放出现动画
    /// </summary>
    public virtual void PlayShowAnimation()
    { 
    }

    /// <summary>
    /// 播放隐藏动画
    /// </summary>
    public virtual void PlayHideAnimation()
    {
    }

    public abstract void RegistEvent();
    public abstract void UnRegistEvent();
    public abstract void Initialize();
    public abstract void UnInitialize();
}
