using UnityEngine;
//相机跟拍脚本
public class NORNEREN_CameraFllow : MonoBehaviour
{
    [SerializeField]
    private Transform m_rotationTarget;
    [SerializeField]
    private Transform m_moveTraget;//摄像机跟随的点
    private Vector3 m_targetPos = Vector3.zero;//目标位置
    private Vector3 m_targetRotate = Vector3.zero;//目标旋转角度
    public float m_high = 5;
    public float m_distance = 20;
    public float m_moveSmoothness = 50;
    public float m_rotateSmoothness = 50;
    private Vector3 m_lastMovePos = Vector3.zero;//用来进行保存
    private Vector3 m_lastRotatePos = Vector3.zero;//用来进行保存
    private bool m_normalDir = true;

    public Transform RotationTarget
    {
        get
        {
            return m_rotationTarget;
        }

        set
        {
            m_rotationTarget = value;
        }
    }
    public Transform MoveTraget
    {
        get
        {
            return m_moveTraget;
        }

        set
        {
            m_moveTraget = value;
        }
    }
    // Use this for initialization
    void Start()
    {
        transform.position = RotationTarget.position + new Vector3(0, m_high, -m_distance);
    }

    // Update is called once per frame
    void LateUpdate()
    {
        AdjustCameraPos();
    }
    public void SetFanDir()
    {
        m_normalDir = false;
    }
    /// <summary>
    /// 摄像机位置控制时在LateUpdate中进行的
    /// </summary>
    void AdjustCameraPos()
    {
        //定位位置
        if (m_normalDir)
        {
            // Normal mode places the camera m_distance behind the rotation target and m_high above
            // the move target.
            m_targetPos = MoveTraget.position + Vector3.up * m_high - RotationTarget.forward * m_distance;
        }
        else
        {
            // Reversed mode puts it in front instead; there is no call here to switch back.
            m_targetPos = MoveTraget.position + Vector3.up * m_high + RotationTarget.forward * m_distance;
        }
        // The limited target is kept as the last value for the next frame's limit.
        m_targetPos = LimitMoveAndRotation(m_targetPos, m_lastMovePos, 0.1f);
        m_lastMovePos = m_targetPos;

        transform.position = Vector3.Slerp(transform.position, m_targetPos, Time.deltaTime * m_moveSmoothness);
        //定位旋转
        m_targetRotate = new Vector3(RotationTarget.rotation.eulerAngles.x, RotationTarget.rotation.eulerAngles.y, 0);
        m_targetRotate = LimitMoveAndRotation(m_targetRotate, m_lastRotatePos, 0.1f);
        m_lastRotatePos = m_targetRotate;
        // Overwrites the rotation target's rotation with the limited one, its roll removed.
        RotationTarget.rotation = Quaternion.Euler(m_targetRotate);

        // Slerp factor is deltaTime times smoothness; at 50 and 60 fps it is about 0.83, so the
        // camera nearly snaps.
        transform.rotation = Quaternion.Slerp(transform.rotation, RotationTarget.rotation, Time.deltaTime * m_rotateSmoothness);
    }
    /// <summary>
    /// 控制幅度 表示当前值相对于上一个值的差距小于一定值时就让他们保持一致
    /// </summary>
    /// <param name="targetVer"></param> 这一帧的值
    /// <param name="lastVer"></param> 上一帧的值
    /// <param name="limitNum"></param> 设定的变化限界值
    /// <returns></returns>
    Vector3 LimitMoveAndRotation(Vector3 targetVer, Vector3 lastVer, float limitNum)
    {
        // Any axis whose change is within limitNum keeps the last value, holding small jitter
        // still.
        Vector3 newVer = targetVer;//新变化
        Vector3 changeVer = targetVer - lastVer;//相对于上一个值的变化量
        if (Mathf.Abs(changeVer.x) <= limitNum)
        {
            newVer.x = lastVer.x;
        }
        if (Mathf.Abs(changeVer.y) <= limitNum)
        {
            newVer.y = lastVer.y;
        }
        if (Mathf.Abs(changeVer.z) <= limitNum)
        {
            newVer.z = lastVer.z;
        }
        return newVer;
    }
}
