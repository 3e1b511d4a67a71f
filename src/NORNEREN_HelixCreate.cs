using UnityEngine;

/// <summary>
/// One Jump helix under HelixRot. The Jump mode's work gives it its behaviour; only the members
/// the controller calls are declared so far.
/// </summary>
public class NORNEREN_HelixCreate : MonoBehaviour
{
    public void StartCollapse()
    {
    }

    public void ContinueCollapse()
    {
    }

    public void ChangeMaterial(int index)
    {
    }
}
