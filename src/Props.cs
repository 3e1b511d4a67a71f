/// <summary>
/// 道具对应可吞噬分数
/// </summary>
public class Props
{
    /// <summary>
    /// 累计物品ID
    /// </summary>
    public string ID;
    /// <summary>
    /// 物品名称
    /// </summary>
    public string Name;
    /// <summary>
    /// 道具的ConsumeLevel
    /// </summary>
    public int ConsumeLevel;
    /// <summary>
    /// 物体可以计算的积分数
    /// </summary>
    public int Score;
}
