/*
 * Moves the player model between two side positions and follows it with a delayed camera slide,
 * with the side picked by the parity of a click counter. OnClickDir advances the counter once the
 * rush game reports ready, and RandomDir seeds it with 0 or 1. Both pass the counter to
 * ControlChangeDir, which starts DOTween moves on the player and camera transforms.
 */
using UnityEngine;
using DG.Tweening;

public class NORNEREN_PlayerControl
{
    /// <summary>
    /// Only its parity matters: odd means left and even means right, so clicks starting from 0 go
    /// left, right, left.
    /// </summary>
    private int m_curClickNum;
    private Transform m_playerTr;
    private Transform m_cameraTr;

    private float m_sidewaySpeed;
    private float m_cameraSideway;
    private float m_cameraDelay;
    private float m_camera_speed;

    private Vector3 m_leftPos = new Vector3(-0.55f, 0f, 0f);
    private Vector3 m_rightPos = new Vector3(0.55f, 0f, 0f);

    public NORNEREN_PlayerControl(Transform playerTr,Transform cameraTr,float sidewaySpeed,float cameraSideway,float cameraDelay,float camera_speed)
    {
        m_playerTr = playerTr.transform.Find("Control");
        m_cameraTr = cameraTr.transform.Find("Main Camera");
        m_curClickNum = 0;   

        this.m_sidewaySpeed = sidewaySpeed;
        this.m_cameraSideway = cameraSideway;
        this.m_cameraDelay = cameraDelay;
        this.m_camera_speed = camera_speed;
    }

    public void OnClickDir()
    {
        if(!NORNEREN_RushGameControl.inistace.m_ready)
        {
            return;
        }
        m_curClickNum++;
        ControlChangeDir(m_curClickNum);
    }

    public void RandomDir()
    {
        // Random.Range with int bounds excludes 2, so this gives 0 (right) or 1 (left), and later
        // clicks keep alternating from that value.
        m_curClickNum = Random.Range(0, 2);
        ControlChangeDir(m_curClickNum);
    }

    private void ControlChangeDir(int dir)
    {
        if (dir % 2 == 1)
        {
            m_playerTr.DOLocalMoveX(m_leftPos.x, m_sidewaySpeed);
            // The camera slides to the mirrored side offset only after m_cameraDelay, so it trails
            // the player's move.
            m_cameraTr.DOLocalMoveX(-m_cameraSideway, m_camera_speed).SetDelay(m_cameraDelay);
        }
        else
        {
            m_playerTr.DOLocalMoveX(m_rightPos.x, m_sidewaySpeed);
            m_cameraTr.DOLocalMoveX(m_cameraSideway, m_camera_speed).SetDelay(m_cameraDelay);
        }            
    }
}
