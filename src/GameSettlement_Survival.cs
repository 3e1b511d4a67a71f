/// <summary>
/// Settlement result row for survival mode: rank label and points.
/// </summary>
public class GameSettlement_Survival
{
    public string Ranking;//名次
    public int Integral;//积分
}
