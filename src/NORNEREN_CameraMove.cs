/*
 * Scrolls the camera up at a constant Camspeed in every physics step. While following is allowed,
 * it also lerps its height toward objectToFollow, fast when the target is far above and slow
 * otherwise. It registers itself with the controller, creates a "DiamondPoint" child, and ends the
 * game when the target falls too far below. Cylinder is reparented to the camera once the camera's
 * local height passes a threshold.
 */
using UnityEngine;
public class NORNEREN_CameraMove : MonoBehaviour
{
    public float Camspeed;
    public Transform objectToFollow;

    private float difference;
    private bool startMove; // 开始移动标志
    private bool cylinderParent;
    private float speed = 0.4f; // 相机追随的速度

    /// <summary>
    /// Speed goes to 4 above a difference of 3 and back to 0.4 below 2; between those it keeps its
    /// current value.
    /// </summary>
    private float startFollowDistance = 3f; // 激活相机下落所需的位置差距
    private float diedistance = 3f;

    private float jumpBordFollowSpeed = 4;
    private float normalFollowSpeed = 0.4f;

    private Transform myTransform;
    private GameObject diamondPoint;

    private bool moveAble = true;

    private void Awake()
    {
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.myCameraMove = this;
        myTransform = transform;
        diamondPoint = new GameObject("DiamondPoint");
        diamondPoint.transform.SetParent(transform);
        diamondPoint.transform.position = new Vector3(-1.4f, 5.5f, -2f);
    }

    private void FixedUpdate()
    {
        if (NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.IsDie)
        {
            return;
        }

        // This scroll still runs while Follow(false) has stopped the lerp.
        transform.Translate(transform.up * Time.deltaTime * Camspeed, Space.World);

        if (!moveAble)
        {
            return;
        }

        difference = objectToFollow.position.y - transform.position.y;

        if (difference > startFollowDistance)
        {
            speed = jumpBordFollowSpeed;
        }
        else if(difference < startFollowDistance-1)
        {
            speed = normalFollowSpeed;
        }

        // Example: speed 0.4 and a 0.02 step give a ratio of 0.008, closing 0.8% of the gap per
        // step.
        float followSpeedRatio = speed * Time.deltaTime;
        Vector3 cameraEndPos = transform.position;
        cameraEndPos.y = Mathf.Lerp(transform.position.y, objectToFollow.position.y, followSpeedRatio);
        transform.position = cameraEndPos;

        if (difference < .1f)
        {
            startMove = false;
        }

        //下落死亡标准
        if (difference < -1f* diedistance
            && !NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.IsDie)
        {
            // A difference below -3 means the target is more than 3 units under the camera.
            NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.GameEnd();
        }
    }

    private void LateUpdate()
    {
        if (!cylinderParent)
        {
            // After the camera's local height passes -13.9, Cylinder becomes its child once and
            // then moves with it.
            if (myTransform.localPosition.y > -13.9)
            {
                NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.Cylinder.SetParent(myTransform);
                cylinderParent = true;
            }
        }
    }

     public void Follow(bool _active)
    {
        moveAble = _active;
    }
}
