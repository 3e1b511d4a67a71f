/*
 * Makes a debris piece orbit the Jump cylinder, turning the same way the controller's rotation
 * does and freezing once the controller reports death.
 */
using UnityEngine;

public class NORNEREN_CollapseItem : MonoBehaviour {

    /// <summary>
    /// 中心点
    /// </summary>
    Vector3 center;

    /// <summary>
    /// 旋转速度
    /// </summary>
    float rotateSpeed = 100;

    /// <summary>
    /// 增减速度的量
    /// </summary>
    float moveSpeed = 0.1f;

    /// <summary>
    /// 增速时有多快
    /// </summary>
    float addMoveSpeed = 3f;

    /// <summary>
    /// 初始化
    /// </summary>
    private void Start()
    {
        // These values replace the field initializers; neither is read in this class.
        moveSpeed = 0.2f;
        addMoveSpeed = 1f;
        // The pivot is read once here, so a cylinder moved later is not followed.
        center = NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.Cylinder.position;
    }

    /// <summary>
    /// 如果圆柱体旋转，则碎片随他一起旋转
    /// </summary>
    private void FixedUpdate()
    {
        if (NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.IsDie)
        {
            return;
        }
        // A rotateSpeed of 0 takes the negative branch. Inside FixedUpdate Time.deltaTime is the
        // fixed step, so the turn is 100 degrees per second either way.
        if (NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.rotateSpeed > 0)
        {
            transform.RotateAround(center, Vector3.up, rotateSpeed * Time.deltaTime);
        }
        else
        {
            transform.RotateAround(center, Vector3.up, -rotateSpeed * Time.deltaTime);
        }
    }
}
