/*
 * Spins the player's Control transform about its local x axis at the current rush skin's speed.
 * The constructor tilts the inner RealyControl child to the skin's set angle and caches the outer
 * angles. UpdateRotation must be called each frame and only acts between StartRotation and
 * StopRotation.
 */
using UnityEngine;

public class NORNEREN_Rotation
{
    private GameObject m_player;
    private Transform m_playerTr;
    private Transform m_realyPlayerTr;
    private float m_speedRotational;
    private bool m_canRotation;

    private Vector3 angle = Vector3.zero;

    public NORNEREN_Rotation(GameObject player,float speedRotational)
    {
        m_player = player;       
        m_speedRotational = speedRotational;
        m_playerTr = player.transform.Find("Control");
        m_realyPlayerTr = m_playerTr.Find("RealyControl");
        m_realyPlayerTr.localEulerAngles = NORNEREN_MonoSingleton<GameControl>.GetInstance.m_curRushSkinClass.rotetionVec;
        angle = m_playerTr.localEulerAngles;
        m_canRotation = false;
    }

    public void UpdateRotation()
    {
        if(m_canRotation)
        {
            // The speed is read every frame, so a skin change takes effect at once.
            angle.x += Time.deltaTime * NORNEREN_MonoSingleton<GameControl>.GetInstance.m_curRushSkinClass.rotationSpeed;
            m_playerTr.localEulerAngles = angle;
        }
    }

    public void StartRotation()
    {
        m_canRotation = true;
    }

    public void StopRotation()
    {
        m_canRotation = false;
    }
}
