/*
 * Reflects skin unlocks, the selected skin and the total score through GameRank's per-player
 * records. CurrentSkinID reads a stored value below 2001 as "2001", and its setter stores the ID
 * as an int; the score setter submits to GameRank and ignores the result. Initialize reads
 * LocalDataMgr.SkinData, so LocalDataMgr must initialize first. SetSkinUnlockStatus updates both
 * the GameRank record and the cached flag.
 */
using BlackHole.Global;
using DalneNor.Base;
using QFramework;
using System.Collections.Generic;

/// <summary>
/// 服务器数据管理器
/// </summary>
public class ServerDataMgr : IInitializeable
{
    private LocalDataMgr m_LocalDataMgr;

    public Dictionary<string, Skins_BlackHole> SkinData { get; private set; }

    /// <summary>
    /// 当前使用的皮肤ID
    /// </summary>
    public string CurrentSkinID { get => GameRank.GetSelfGoods(AppConst.currentSkinRecordID.ToInt()) < 2001? "2001" : GameRank.GetSelfGoods(AppConst.currentSkinRecordID.ToInt()).ToString(); set => GameRank.SetSelfGoods(AppConst.currentSkinRecordID.ToInt(), value.ToInt()); }

    /// <summary>
    /// 当前玩家总分数
    /// </summary>
    public int CurrentUserScore { get => GameRank.getSelfRankScore().ToInt(); set => GameRank.SubmitRankScore(value.ToString(), ret => { }); }

    public void Initialize()
    {
        m_LocalDataMgr = GarvedexGameKernel.Get<LocalDataMgr>();

        // Afterwards this SkinData and LocalDataMgr.SkinData are the same dictionary object.
        this.SkinData = CheckSkinUnlockStatus();
    }

    /// <summary>
    /// 获取所有皮肤解锁状态
    /// </summary>
    public Dictionary<string, Skins_BlackHole> CheckSkinUnlockStatus()
    {
        // The dictionary is changed in place and returned, so the flags are visible through
        // LocalDataMgr too.
        Dictionary<string, Skins_BlackHole> allSkinData = m_LocalDataMgr.SkinData;
        var skinIDs = new string[allSkinData.Keys.Count];
        allSkinData.Keys.CopyTo(skinIDs, 0);

        for (int i = 0; i < skinIDs.Length; i++)
        {
            // The skin ID parsed as an int is the record key; for example "2001" reads goods 2001.
            allSkinData[skinIDs[i]].IsUnlocked = GameRank.GetSelfGoods(skinIDs[i].ToInt());
        }
        return allSkinData;
    }

    /// <summary>
    /// 设置单个皮肤解锁状态
    /// </summary>
    public void SetSkinUnlockStatus(string skinID, bool isUnlocked)
    {
        // Writes 1 or 0 to both the record and the cache; an ID missing from SkinData throws
        // KeyNotFoundException after the record is written.
        if (isUnlocked)
        {
            GameRank.SetSelfGoods(skinID.ToInt(), 1);
            SkinData[skinID].IsUnlocked = 1;
        }
        else
        {
            GameRank.SetSelfGoods(skinID.ToInt(), 0);
            SkinData[skinID].IsUnlocked = 0;
        }
    }

    public void UnInitialize()
    {
    }
}
