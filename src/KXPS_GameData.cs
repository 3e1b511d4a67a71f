/*
 * Process-wide static state for the current play session, plus fixed lookup tables. Session
 * counters such as bullet counts, level indices, and the current level's score, stars and bullets
 * used are plain mutable statics that any reader shares. The parallel arrays gunName/gunFile and
 * scenceName/scenceFile line up by index with the unlock thresholds GunJieSuoArray and
 * ScenceJieSuoArray. The file names match the keys of KSPS_Data's skin dictionaries. For example,
 * index 2 pairs gunSkin3 with a threshold of 50 stars, and xueshan with a threshold of 15 levels.
 */
using UnityEngine;
/// <summary>
/// 游戏瞬时数据
/// </summary>
public class KXPS_GameData
{
    /// <summary>
    /// Each static starts at its initializer value when the app loads and keeps whatever was last
    /// written to it. Nothing in this class resets them, so callers must reset per-level counters
    /// themselves.
    /// </summary>
    public static int bulletNum = 0;//子弹数量
    public static int DoubleBulletNum = 0; //双倍子弹数量

    //可变数据

    //当前大关卡

    public static int currentBigLv = 1;
    //当前小关卡
    public static int currentLittleLv = 1;
    //教学方块索引
    public static int cubeIndex = 1;
    //教学子弹索引
    public static int bulletIndex = 1;
    //广告领取次数(2020年3月21日)
    public static int receiveNum = 0;
    //当前关卡获得分数
    public static int currentLvScore = 0;
    //当前关卡最后获得星星数
    public static int currentLvStar = 0;
    //当前关卡使用的子弹数
    public static int currentLvUseBulletNum = 0;

	//关卡通行分数
	public static int[] normScoreArray = new int[] {500, 500, 1400, 1000, 1400, 2000, 1600, 2200, 2100, 3600, 1500, 2000, 4400, 1900, 1900, 1000, 1800, 2600, 1200, 2200, 1100, 3800, 1800, 2300, 3500, 2000, 1500, 6700, 1100, 1800, 2600, 4200, 2100, 2300, 1200, 1700, 2000, 2300, 1200, 3100, 1700, 1700, 3900, 1600, 1500, 3500, 4800, 1500, 1000, 4500, 1000, 1400, 2900, 1900, 1800, 2500, 2700, 4600, 1700, 1800, 4200, 2000, 1800, 2200, 1500, 1600, 3800, 1700, 4300, 3200, 1800, 1600, 3700, 3900, 2300, 1500, 900, 1200, 1800, 2700, 4200, 3900, 1500, 1500, 2600, 3300, 1500, 2200, 2100, 1800, 1300, 2200, 1300, 1400, 4600, 2400, 2400, 2400, 2500, 1000, 2600, 4600, 2700, 3000, 1900, 4700, 4200, 1900, 4900, 3800, 1800, 2400, 1200, 3300, 2200, 2300, 1500, 1500, 1900, 2200, 4300, 3600, 2100, 2500, 1800, 3900, 2700, 1200, 2300, 1200, 2200, 2200, 1700, 2100, 2500, 1600, 1700, 2400, 4400, 2500, 1000, 4100, 3700, 2400, 1800, 2000, 3000, 2200, 800, 4200 };
	//小关卡通关时间
	public static float littlePassTime = 2f;
    //方块积分
    public static int cubeScore = 10;//标准数据
    //子弹积分
    public  static int bulletScore = 10;

    //所有炮名称
    public static string[] gunName = new string[] { "燎原火", "满天星", "银色子弹", "冰雪奇缘","回忆之枫" };
    //所有炮文件名
    public static string[] gunFile = new string[] { "gunSkin1", "gunSkin2", "gunSkin3", "gunSkin4", "gunSkin5" };
    //所有场景名称
    public static string[] scenceName = new string[] { "港口", "都市", "雪山", "沙漠", "城堡" };
    //所有场景文件名
    public static string[] scenceFile = new string[] { "haidao", "chengshi", "xueshan", "shamo", "chengbao" };
    //子弹解锁数组
    public static int[] GunJieSuoArray = new int[] { 0, 20, 50, 100, 150 };
    //场景解锁数组
    public static int[] ScenceJieSuoArray = new int[] { 0, 5, 15, 30, 50 };
}
