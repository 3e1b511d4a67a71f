public class NORNEREN_JumpDie : UnityEngine.MonoBehaviour
{
    private void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.transform.tag == "Sphere")
        {
            NORNEREN_BallJump component = other.transform.GetComponent<NORNEREN_BallJump>();
            if (component != null)
            {
                // Passes the ball's height relative to the camera. The collider is then disabled,
                // so this board triggers only once.
                float num = other.transform.position.y - NORNEREN_JumpController.GetInstance.myCameraMove.transform.position.y;
                component.JumpToBoard(num);
                base.GetComponent<UnityEngine.Collider>().enabled = false;
            }
        }
    }
}
