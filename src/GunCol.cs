using UnityEngine;

/// <summary>
/// The cannon ("Player"); of it only what the menus call: its skin.
/// </summary>
public class GunCol : MonoBehaviour
{
    /// <summary>The cannon starts in the gun skin saved as in use.</summary>
    private void Start()
    {
        ChangeSkin(KXPS_DataManager.GetInstance().GameData.defaultGunSkin);
    }

    public void ChangeSkin(int skinIndex)
    {
        GetComponent<Renderer>().material = Resources.Load<Material>("KXPS/Materials/" + KXPS_GameData.gunFile[skinIndex]);
    }
}
