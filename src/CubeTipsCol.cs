using UnityEngine;

/// <summary>The landing hint under the falling cube; hidden while the base turns.</summary>
public class CubeTipsCol : MonoBehaviour
{
    public static bool isActive = true;
    public GameObject tip;

    private void Update()
    {
        tip.SetActive(isActive);
    }
}
