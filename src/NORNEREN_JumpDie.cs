/// <summary>
/// When an object tagged Sphere that has NORNEREN_BallJump enters the trigger, this passes the
/// ball's height above the camera-move transform to JumpToBoard. It then disables its own collider,
/// so it fires only once.
/// </summary>
public class NORNEREN_JumpDie : UnityEngine.MonoBehaviour
{
    private void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.transform.tag == "Sphere")
        {
            NORNEREN_BallJump ballJump = other.transform.GetComponent<NORNEREN_BallJump>();
            if (ballJump != null)
            {
                float heightAboveCamera = other.transform.position.y - NORNEREN_JumpController.GetInstance.myCameraMove.transform.position.y;
                ballJump.JumpToBoard(heightAboveCamera);
                base.GetComponent<UnityEngine.Collider>().enabled = false;
            }
        }
    }
}
