/*
 * Serializable record of long-lived player progress and settings: the selected scene and gun skin
 * indices, volumes, level progress, per-level star and score arrays, and ownership flags keyed by
 * skin file name. GetMaxScore and GetMaxStar total the per-level arrays. GetLvPages turns MaxLv
 * into a count of 15-level pages.
 */
using System.Collections.Generic;
using System;
/// <summary>
/// 长存的数据 保存到本地
/// </summary>
[Serializable]
public class KSPS_Data 
{
    //默认场景
    public int defaultScence = 0;
    //默认炮皮肤
    public int defaultGunSkin = 0;
    //是否是新玩家
    public bool isNewPlayer = true;
    //音乐大小
    public double musicVolume = 0.4f;
    //音效大小
    public double sfxVolume = 1;
    //首次显示教学面板
    public bool isFirstPlay = true;
    //当前关卡(永久保存使用)
    public int currentlv = 1;
    //最大关卡
    public int maxPassLv = 1;
    //最大关卡数量
    public int MaxLv = 150;//只需要存储这个吧,其他的都是固定的
    //星星数量数组
    public int[] starArray = new int[151];
    //得分记录数组
    public int[] scoreArray = new int[151];
    //子弹皮肤
    public Dictionary<string, bool> GunSkinDic = new Dictionary<string, bool>()
    {
        {"gunSkin1",true},
        {"gunSkin2",false},
        {"gunSkin3",false},
        {"gunSkin4",false},
        {"gunSkin5",false}
    };
    //场景皮肤
    public Dictionary<string, bool> ScenceSkinDic = new Dictionary<string, bool>()
    {
        { "haidao",true},
        { "chengshi",false},
        { "xueshan",false},
        { "shamo",false},
        { "chengbao",false},
    };
    /// <summary>
    /// 关卡最大得分
    /// </summary>
    /// <returns></returns>
    public int GetMaxScore()
    {
        // Adds every slot of scoreArray, so a fresh all-zero array yields 0.
        int sum = 0;
        foreach (int i in scoreArray)
        {
            sum += i;
        }
        return sum;
    }
    /// <summary>
    /// 关卡最大星星数
    /// </summary>
    /// <returns></returns>
    public int GetMaxStar()
    {
        // Adds every slot of starArray. The skin panels compare this total with GunJieSuoArray to
        // show gun-skin progress.
        int sum = 0;
        foreach (int i in starArray)
        {
            sum += i;
        }
        return sum;
    }
    /// <summary>
    /// 关卡包裹数
    /// </summary>
    /// <returns></returns>
    public int GetLvPages()
    {
        // This is ceiling division of MaxLv by 15, read through KXPS_DataManager's GameData. MaxLv
        // 150 has no remainder and gives 10 pages. A value of 151 would leave remainder 1 and give
        // 11.
        if (KXPS_DataManager.GetInstance().GameData.MaxLv % 15>0)
        {
            return KXPS_DataManager.GetInstance().GameData.MaxLv / 15 + 1;
        }
        return KXPS_DataManager.GetInstance().GameData.MaxLv / 15;
    }
}
