using UnityEngine;

/// <summary>
/// The holder of the Jump helixes ("HelixRot" in the LxtyScene prefab): the player's horizontal drag turns it
/// about its axis while the run goes on.
/// </summary>
public class NORNEREN_HelixRot : MonoBehaviour
{
    /// <summary>Degrees turned for each pixel dragged.</summary>
    private float dragSpeed = 0.5f;

    private float lastX;

    private void Update()
    {
        if (NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.IsDie)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            lastX = Input.mousePosition.x;
        }
        else if (Input.GetMouseButton(0))
        {
            transform.Rotate(new Vector3(0f, (lastX - Input.mousePosition.x) * dragSpeed, 0f));
            lastX = Input.mousePosition.x;
        }
    }
}
