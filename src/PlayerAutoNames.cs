/// <summary>
/// Field-only record holding a single player name string.
/// </summary>
public class PlayerAutoNames
{
    public string PlayerName;
}
