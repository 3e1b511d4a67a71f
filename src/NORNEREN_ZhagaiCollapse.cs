/*
 * Detaches its object from the parent 2.5 s after being enabled; disabling cancels the pending
 * detach, and re-enabling restarts the timer.
 */
using UnityEngine;

/// <summary>
/// 碎片掉落2.5S后
/// </summary>
public class NORNEREN_ZhagaiCollapse : MonoBehaviour
{
    private void OnEnable()
    {
        Invoke("SetParentNull", 2.5f);
    }
    private void OnDisable()
    {
        CancelInvoke("SetParentNull");
    }
    private void SetParentNull()
    {
        transform.SetParent(null);
    }
}
