using UnityEngine;

/// <summary>
/// The spinning holder of the Jump helixes ("HelixRot" in the LxtyScene prefab). The Jump mode's
/// work gives it its behaviour; the controller only needs the object so far.
/// </summary>
public class NORNEREN_HelixRot : MonoBehaviour
{
}
