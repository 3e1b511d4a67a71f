/// <summary>
/// Field-only record of one skin's ID, names, file names, unlock flag and unlock condition arrays.
/// </summary>
public class Skins_BlackHole
{
    public string ID;
    public string UIName;
    public string UnlockCond_Text;
    public string FileName_UI;
    public string FileName_BlackHole;
    public int IsUnlocked;
    public int UnlockCond_StoreComment;
    public int[] UnlockConds1;
    public string[] UnlockCondValues1;
}
