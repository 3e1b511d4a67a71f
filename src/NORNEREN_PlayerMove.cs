/*
 * Drives the player along a Curvy spline by setting the SplineController speed, which starts at
 * zero until StartMove applies the start speed. UniformlyAcceleratedMotion, called with each
 * frame's delta, raises the speed once per second up to a cap and records the peak. Return3S runs
 * the player backwards at that peak for three seconds. After that, the same per-frame call
 * restores normal mode and fires the queued callbacks once.
 */
using UnityEngine;
using DG.Tweening;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;

public class NORNEREN_PlayerMove
{
    public delegate void ReturnDele();
    public event ReturnDele ReturnEvent;

    private float m_speedUpTop;
    private float m_speedUpSpeed;
    private float m_speedUpTime;
    private float m_addSpeedValue;
    private float m_startSpeed;

    private GameObject m_player;
    public SplineController m_playerSplineControl;
    private CurvySpline m_CurvySpline;

    private GameObject m_control;

    /// <summary>
    /// Both modes share this timer: it counts to one second while accelerating and to three while
    /// reversing, and it is reset on each switch.
    /// </summary>
    private float m_timer = 0f;

    /// <summary>
    /// Holds the highest forward speed reached; reversing and reviving both reuse it.
    /// </summary>
    public float m_curSpeed = 0;

    public bool m_isNormalDir = true;


    public NORNEREN_PlayerMove(GameObject player, CurvySpline curvySpline,float speedUpTop,float speedUpSpeed,float speedUpTime,float startSpeed)
    {
        m_player = player;
        m_control = m_player.transform.Find("Control").gameObject;
        m_playerSplineControl = m_player.GetComponent<SplineController>();
        m_CurvySpline = curvySpline;
        m_playerSplineControl.Spline = m_CurvySpline;
        m_speedUpTop = speedUpTop;
        m_speedUpSpeed = speedUpSpeed;
        m_speedUpTime = speedUpTime;
        // Gives the increment per second, for example speedUpSpeed 6 over speedUpTime 3 adds 2
        // each second.
        m_addSpeedValue = m_speedUpSpeed / m_speedUpTime;
        m_startSpeed = startSpeed;
        m_playerSplineControl.Speed = 0;

        m_timer = 0;
    }

    public void StartMove()
    {
        m_playerSplineControl.Speed = m_startSpeed;
    }

    public void StopMove()
    {
        // Eases the current speed down to zero over two seconds.
        DOTween.To(() =>
        {
            return m_playerSplineControl.Speed;
        }, (value) =>
        {
            m_playerSplineControl.Speed = value;
        }, 0, 2).SetEase(Ease.OutExpo);
    }

    public void Return3S(ReturnDele returnEvent)
    {
        m_timer = 0;
        m_isNormalDir = false;
        m_playerSplineControl.Speed = -m_curSpeed;
        if(returnEvent != null)
        {
            // Handlers accumulate until the reversal ends, then all of them run once and the event
            // is cleared.
            ReturnEvent += returnEvent;
        }
    }

    public void Die()
    {
        m_control.SetActive(false);
    }

    public void SetControlActivity()
    {
        m_control.SetActive(true);
    }
    public void FuHuo()
    {
        m_playerSplineControl.Speed = 0;
        // Resumes forward motion at the recorded peak; Abs keeps the speed positive.
        m_playerSplineControl.Speed = Mathf.Abs(m_curSpeed);
    }

    //匀加速
    public void UniformlyAcceleratedMotion(float deltaTime)
    {
        if(m_isNormalDir)
        {
            m_timer += deltaTime;
            if (m_timer >= 1)
            {
                m_playerSplineControl.Speed += m_addSpeedValue;
                if (m_playerSplineControl.Speed >= m_speedUpTop)
                {
                    m_playerSplineControl.Speed = m_speedUpTop;
                }

                m_timer = 0;
            }
            // Keeps a running maximum, so this value never drops while moving forward.
            m_curSpeed = m_playerSplineControl.Speed > m_curSpeed ? m_playerSplineControl.Speed : m_curSpeed;
        }
        else
        {
            m_timer += deltaTime;
            if (m_timer >= 3)
            {
                m_timer = 0;
                m_isNormalDir = true;
                if(ReturnEvent != null)
                {
                    ReturnEvent();
                    ReturnEvent = null;
                }
            }
        }

    }
}
