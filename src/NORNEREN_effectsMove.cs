/*
 * Each physics step, this orbits its transform about world up by -rotateSpeed degrees, around the
 * CameraMove position taken at Start. It stops while the controller reports IsDie.
 */
using UnityEngine;

public class NORNEREN_effectsMove : MonoBehaviour
{
    private Transform cameraMove;

    private bool isCamera;

    private Vector3 pos ;

    private void Start()
    {
        this.cameraMove = GameObject.Find("CameraMove").transform;
        // The pivot is fixed here, so later movement of CameraMove does not shift it.
        this.pos = this.cameraMove.position;
        if (transform.name == "camera")
        {
            this.isCamera = true;
        }
    }

    private void FixedUpdate()
    {
        if (NORNEREN_JumpController.GetInstance.IsDie)
        {
            return;
        }
        this.transform.RotateAround(this.pos,UnityEngine.Vector3.up, -1 *NORNEREN_JumpController.GetInstance.rotateSpeed);   
    }
}
