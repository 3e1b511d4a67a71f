/*
 * Spins its object about the Y axis at 240 degrees per second each frame: in the positive
 * direction when the controller's rotateSpeed is above zero, and reversed when it is zero or
 * negative.
 */
using UnityEngine;
using DG.Tweening;
public class NORNEREN_BallRotate : MonoBehaviour
{
    private float speed = 240;//旋转速度

    // Update is called once per frame
    void Update()
    {

        if (NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.rotateSpeed > 0)
        {
            transform.Rotate(new Vector3(0, speed * Time.deltaTime, 0));
        }
        else
        {
            transform.Rotate(new Vector3(0, -speed * Time.deltaTime, 0));
        }
    }
}
