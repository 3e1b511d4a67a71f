using UnityEngine;

/// <summary>
/// The cannon game's play; of it only what the menus call: the cannon pulled back to wait behind the menus.
/// </summary>
public class KXPS_GameCol : MonoSingleton<KXPS_GameCol>
{
    /// <summary>Where the cannon waits while the menus show.</summary>
    public Vector3 paoHouPos;

    public void PaoTuiHou()
    {
        GameObject.Find("Player").transform.position = paoHouPos;
    }
}
