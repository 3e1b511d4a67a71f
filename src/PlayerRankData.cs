/// <summary>
/// Display row for one rank entry; the isSelf flag marks the local player.
/// </summary>
public class PlayerRankData
{
    public int rankID;              //排名
    public int isSelf;              //是否是自己
    public string playerName;       //玩家姓名
    public string levelScore;       //等级分数
    public string levelAdd;         //等级加成
    public string killName;         //杀手名称
}
