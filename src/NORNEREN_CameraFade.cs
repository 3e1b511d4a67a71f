/*
 * Places a camera rig behind the player and fades Glow11's inner strength; it is a plain class,
 * not a component. The rig needs a "Main Camera" child, and the player needs a "followPoint"
 * child. SetCameraTr places the rig and records the camera's starting offset and angles.
 * SetCameraTrOppositeDir and SetCameraNoramlDir use those records to flip the camera backward and
 * back again. UpdateCameraPos copies the follow point onto the rig on every call. Both fades share
 * one tweener.
 */
using DG.Tweening;
using Glow11;
using UnityEngine;

//相机组件控制
public class NORNEREN_CameraFade
{
    private Glow11.Glow11 m_glow11;
    private GameObject m_camera;
    private GameObject m_player;
    private Transform m_followPoint; //相机要跟随的点
    private Vector3 m_startDir = Vector3.zero;
    private Vector3 m_startPos = Vector3.zero;
    private Transform m_realCamera;
    private Vector3 m_startAngle = Vector3.zero;
    private Tweener tween;

    /// <summary>
    /// The Glow11 inner, outer and boost strengths are seeded; inner strength is then faded to
    /// 0 instantly.
    /// </summary>
    public NORNEREN_CameraFade(GameObject camera, GameObject player,float innerStrength,float outerStrength,float boostStrength)
    {
        m_camera = camera;
        m_player = player;
        m_realCamera = m_camera.transform.Find("Main Camera");
        m_followPoint = player.transform.Find("followPoint");
        m_glow11 = m_realCamera.GetComponent<Glow11.Glow11>();
        m_glow11.settings.innerStrength = innerStrength;
        m_glow11.settings.outerStrength = outerStrength;
        m_glow11.settings.boostStrength = boostStrength;
        CameraFadeout(0);
    }
    /// <summary>
    /// 更新相机跟随位置点
    /// </summary>
    public void UpdateCameraPos()
    {
        m_camera.transform.position = m_followPoint.position;
        m_camera.transform.rotation = m_followPoint.rotation;
    }
    public void SetCameraTr(Vector3 dir,Vector3 localPos,Vector3 localAngle)
    {
        m_camera.transform.rotation = m_player.transform.rotation;//相同的朝向
        // The rig takes the player's rotation and sits at the player's position minus dir; dir
        // (0,0,5) with the player at the origin puts the rig at (0,0,-5).
        m_camera.transform.position = m_player.transform.position - dir;//相同的位置 朝向后面方向dir为相对player角色所在点的相对位置
        // The follow point is a child of the player, so moving it here keeps this offset as the
        // player moves.
        m_followPoint.position = m_camera.transform.position;
        m_startDir = dir;

        m_realCamera.localPosition = localPos;
        m_startPos = localPos;
        m_realCamera.localEulerAngles = localAngle;
        m_startAngle = localAngle;
    }
    public void SetCameraTrOppositeDir()
    {
        // Mirrors the z offset: a local position of (0,2,-6) becomes (0,2,6), and with the 180°
        // turn the camera looks back toward the player.
        m_realCamera.localPosition = new Vector3(m_startPos.x, m_startPos.y, -m_startPos.z);
        //开启后向摄像机
        m_realCamera.localEulerAngles = m_startAngle + new Vector3(0, -180, 0);
    }
    public void SetCameraNoramlDir()
    {
        m_realCamera.localPosition = m_startPos;
        m_realCamera.localEulerAngles = m_startAngle;
    }
    public void CameraFadein(float time)
    {
        // Any fade still running is finished first, so two tweens never write innerStrength at
        // once.
        tween.Complete();
        tween = DOTween.To(() => m_glow11.settings.innerStrength, value => { m_glow11.settings.innerStrength = value; }, 1, time);
    }
    public void CameraFadeout(float time)
    {
        tween.Complete();
        tween = DOTween.To(() => m_glow11.settings.innerStrength, value => { m_glow11.settings.innerStrength = value; }, 0, time);
    }
}
