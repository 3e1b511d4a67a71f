/// <summary>
/// Settlement result row for classic mode: rank label and points.
/// </summary>
public class GameSettlement_Classical
{
    public string Ranking;//名次
    public int Integral;//积分
}
