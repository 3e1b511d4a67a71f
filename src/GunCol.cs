using UnityEngine;

/// <summary>
/// The cannon ("Player"); of it only what the menus call: its skin.
/// </summary>
public class GunCol : MonoBehaviour
{
    public void ChangeSkin(int skinIndex)
    {
        GetComponent<Renderer>().material = Resources.Load<Material>("KXPS/Materials/" + KXPS_GameData.gunFile[skinIndex]);
    }
}
