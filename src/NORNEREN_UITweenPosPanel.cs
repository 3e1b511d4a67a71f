using QFramework;
using UnityEngine;

public class NORNEREN_UITweenPosPanel : NORNEREN_UIBase
{
    TweenPosition m_tweenPosition;

    /// <summary>
    /// 启动时延，用于游戏流畅
    /// </summary>
    private float m_startTime;

    public override void Initialize()
    {
        m_tweenPosition = gameObject.AddComponent<TweenPosition>();
    }

    /// <summary>
    /// 显示一个面板
    /// </summary>
    /// <param name="isResident">是否为常驻面板</param>
    /// <param name="args[0]">初始位置</param>
    /// <param name="args[1]">最终位置</param>
    /// <param name="args[2]">需要移动的时间</param>
    public override void Show(bool isResident, ShowCB showCB, params object[] args)
    {
        base.Show(isResident, showCB, args);
        // args must be exactly Vector3, Vector3, float. Unboxing a boxed int duration, such as 1
        // instead of 1f, throws InvalidCastException. The slide replays even when base.Show
        // returns early for a panel that is already shown.
        PlayAnimation((Vector3)args[0], (Vector3)args[1], (float)args[2], true);
    }

    private void PlayAnimation(Vector3 from, Vector3 to, float duration, bool isShow)
    {
        m_tweenPosition.from = from;
        m_tweenPosition.to = to;
        m_tweenPosition.duration = duration;

        // Also serves as the delay before the hide callback, so the panel deactivates when the
        // slide ends; the timer restarts with each slide.
        m_deletyTime = duration;
        m_startTime = 0;

        m_tweenPosition.enabled = true;
        m_tweenPosition.ResetToBeginning();

        if (!isShow)
        {       
            m_hideCB = () =>
            {
                // Calls the base Hide directly, not this class's override, so the object is
                // deactivated.
                base.Hide();
            };
        }
        else 
        {
            // Showing clears a pending hide, so a show during a hide slide keeps the panel active.
            m_hideCB = null;
        }
    }

    /// <summary>
    /// 隐藏一个面板
    /// </summary>
    /// <param name="hideCB">隐藏后的回调函数</param>
    /// <param name="deletyTime">多长时间回调函数</param>
    /// <param name="args">其他参数</param>
    public override void Hide(HideCB hideCB, float deletyTime, params object[] args)
    {
        // hideCB and deletyTime are not used; args carries from, to and duration, as in Show.
        PlayAnimation((Vector3)args[0], (Vector3)args[1], (float)args[2], false);
    }

    public virtual void Update()
    {
        //执行计时
        if (m_hideCB != null)
        {
            m_startTime += Time.deltaTime;
            // Example: a duration of 0.3 at 60 frames per second fires after about 18 frames.
            // Update runs only while the object is active.
            if (m_startTime >= m_deletyTime)
            {
                m_hideCB();
                m_hideCB = null;
                m_startTime = 0;
            }
        }
    }

    public override void RegistEvent()
    {
    }

    public override void UnInitialize()
    {
    }


    public override void UnRegistEvent()
    {
    }
}
