/*
 * Swaps the object's material for cylinderMets[_index]; Start must have run first, and the index
 * must be inside the array.
 */
using UnityEngine;
public class NORNEREN_CylinderChange : MonoBehaviour
{
    public Material[] cylinderMets;

    private Renderer myRender;

    private void Start()
    {
        myRender = GetComponent<Renderer>();
    }

    public void SetCylinderMaterial(int _index)
    {
        myRender.material = cylinderMets[_index];
    }
}
