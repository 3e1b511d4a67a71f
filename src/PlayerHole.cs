/// <summary>
/// 每级可吞噬物品对应分数
/// </summary>
public class PlayerHole
{ 
    /// <summary>
    /// 黑洞的Level
    /// </summary>
    public string Level;
    /// <summary>
    /// 升级 所需分数
    /// </summary>
    public int RequiredScore;
    /// <summary>
    /// 黑洞半径
    /// </summary>
    public double Radius;
    /// <summary>
    /// 黑洞速度
    /// </summary>
    public double Speed;
    /// <summary>
    /// 吃此物体增加多少分
    /// </summary>
    public int Score;
    /// <summary>
    /// 摄像机距离
    /// </summary>
    public double CamDistanceScale;
}
