using UnityEngine;

/// <summary>
/// The level map panel.
/// </summary>
public class KXPS_LevelPanel : MonoBehaviour
{
    public void OpenLevelPanel()
    {
        gameObject.SetActive(true);
    }

    public void CloseLevelPanel()
    {
        gameObject.SetActive(false);
    }
}
