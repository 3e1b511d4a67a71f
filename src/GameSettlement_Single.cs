/// <summary>
/// Settlement row for single mode; it also holds the volume share.
/// </summary>
public class GameSettlement_Single
{
    public string Ranking;//名次
    public double Percent;//体积占比
    public int Integral;//积分
}
