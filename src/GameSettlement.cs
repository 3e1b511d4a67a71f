/// <summary>
/// Result row used for settlement: rank label and points.
/// </summary>
public class GameSettlement
{
    public string Ranking;//名次
    public int Integral;//积分
}
