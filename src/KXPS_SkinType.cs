/// <summary>
/// The two kinds of skin: the cannon's and the scene's.
/// </summary>
public enum KXPS_SkinType
{
    GunSkin,
    scenceSkin,
}
