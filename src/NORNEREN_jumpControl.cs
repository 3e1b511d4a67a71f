/*
 * Calls GameControl's ReStartLxty as soon as this object wakes.
 */
using UnityEngine;
public class NORNEREN_jumpControl : MonoBehaviour
{
    private void Awake()
    {
        GameControl.GetInstance.ReStartLxty();
    }
}
