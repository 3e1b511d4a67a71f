using UnityEngine;

/// <summary>
/// A cell of the level map: the level it shows.
/// </summary>
public class KXPS_LvItemCol : MonoBehaviour
{
    public int lvShu;
}
