/// <summary>
/// The cannon game's clips, named after their files under Resources/KXPS/Music.
/// </summary>
public class KXPS_MusicType
{
    public enum BgMusic
    {
        bgMusic,
    }
}
