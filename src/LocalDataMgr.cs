/*
 * Holds client-side data: JSON tables loaded by Initialize, per-round values, PlayerPrefs-backed
 * counters, volume settings and timed trial skins. ServerDataMgr.Initialize reads SkinData, so
 * Initialize here must run first. SetVideoSkinTime(id) unlocks a skin for one hour and stores its
 * deadline and remaining time; CheckVideoSkin recomputes the remaining time and relocks skins that
 * have expired or have no deadline. GetVideoSkinTime feeds the trial branch of
 * GameController.CheckSkinUnlock.
 */
using BlackHole.Managers;
using BlackHole.Player;
using BlackHole.Tools;
using DalneNor.Base;
using welvabex;
using QFramework;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LocalDataMgr : IInitializeable
{
    public SceneType CurLoadSceneType { get; set; }

    public Dictionary<string, Skins_BlackHole> SkinData { get; private set; }

    public Dictionary<string, PlayerHole> PlayerData { get; private set; }

    public Dictionary<string, Props_CharacterState> CharacterData { get; private set; }

    public Dictionary<string, DynamicCar> CarData { get; private set; }

    public List<string> RandomName { get; private set; }

    public HoleData myPlayerData { get; set; }

    public BlackHoleCtrl myPlayerCtrl { get; set; }

    /// <summary>
    /// 玩家此局进食百分比 保存数据记录
    /// </summary>
    public float RoundEatPercent { get; set; }

    /// <summary>
    /// 游戏正常结束后 此局的排名
    /// </summary>
    public int RoundRankIdx { get; set; }

    /// <summary>
    /// 选择纵向排行榜次数的计数器
    /// </summary>
    public EntryptInt BattleTypeCount
    {
        get
        {
            // Reads 0 until the key has been written once.
            if (PlayerPrefs.HasKey("BattleTypeCount"))
                return PlayerPrefs.GetInt("BattleTypeCount");
            return 0;
        }
        set
        {
            PlayerPrefs.SetInt("BattleTypeCount", value);
        }
    }

    /// <summary>
    /// 获取最大黑洞等级
    /// </summary>
    public int MaxHoleLevel
    {
        get
        {
            // With 10 PlayerData entries, Battle returns 10 and every other scene type returns 9.
            if (CurLoadSceneType == SceneType.Battle)
                return PlayerData.Count;
            else
                return PlayerData.Count - 1;
        }
    }

    /// <summary>
    /// 大逃亡胜利次数
    /// </summary>
    public int BattleWinCount
    {
        get
        {
            if (PlayerPrefs.HasKey("BattleWinCount"))
                return PlayerPrefs.GetInt("BattleWinCount");
            return 0;
        }
        set
        {
            PlayerPrefs.SetInt("BattleWinCount", value);
        }
    }

    public LocalDataMgr() { }

    public void Initialize()
    {
        SkinData = JsonTools.LoadAllJsonData<Skins_BlackHole>();
        PlayerData = JsonTools.LoadAllJsonData<PlayerHole>();
        // Only the keys of the name table are kept; GameController.GetRandomName picks from this
        // list by index.
        RandomName = JsonTools.LoadAllJsonData<PlayerAutoNames>().Keys.ToList();
        CarData = JsonTools.LoadAllJsonData<DynamicCar>();
        CharacterData = JsonTools.LoadAllJsonData<Props_CharacterState>();
        InitializeSoundData();
    }

    private void InitializeSoundData()
    {
        // A stored volume is pushed to SoundManager; otherwise the setter writes the 1.0 default,
        // which also applies it.
        if (PlayerPrefs.HasKey("Setting_Music"))
            SoundManager.Instance.AdjustMusicVolume(GlobalMusicVolume);
        else
            GlobalMusicVolume = 1.0f;

        if (PlayerPrefs.HasKey("Setting_Sfx"))
            SoundManager.Instance.AdjustSfxVolume(GlobalSfxVolume);
        else
            GlobalSfxVolume = 1.0f;
    }

    #region Sounds
    private float globalMusicVolume;
    public float GlobalMusicVolume
    {
        get
        {
            // Each read goes back to PlayerPrefs, and a missing key reads 0; the field only
            // mirrors the last value.
            globalMusicVolume = PlayerPrefs.GetFloat("Setting_Music");
            return globalMusicVolume;
        }
        set
        {
            // Saves the value, then applies it to SoundManager right away.
            PlayerPrefs.SetFloat("Setting_Music", value);
            globalMusicVolume = value;
            SoundManager.Instance.AdjustMusicVolume(globalMusicVolume);
        }
    }

    private float globalSfxVolume;
    public float GlobalSfxVolume
    {
        get
        {
            // Like the music volume, a missing key reads 0.
            globalSfxVolume = PlayerPrefs.GetFloat("Setting_Sfx");
            return globalSfxVolume;
        }
        set
        {
            PlayerPrefs.SetFloat("Setting_Sfx", value);
            globalSfxVolume = value;
            SoundManager.Instance.AdjustSfxVolume(globalSfxVolume);
        }
    }
    #endregion

    public void SetVideoSkinTime(string id)
    {
        // The deadline is one hour from now; the skin ID itself is the key for the remaining time,
        // and id + "time" holds the deadline.
        DateTime a = DateTime.Now;

        a = a.AddHours(1);

        PlayerPrefs.SetFloat(id, Math.Abs(TimeTools.GetBetweenSec(DateTime.Now, a)));

        // Stored with DateTime.ToString and read back by DateTime.Parse, so both use the current
        // culture format.
        PlayerPrefs.SetString(id + "time", a.ToString());

        // Unlocks the skin at once for the trial period.
        GarvedexGameKernel.Get<ServerDataMgr>().SetSkinUnlockStatus(id, true);
    }

    public void SetVideoSkinTime(string id, float sec)
    {
        // Writes only the remaining time; the stored deadline is left as it is.
        PlayerPrefs.SetFloat(id, sec);
    }

    public DateTime GetVideoSkinDeadline(string id)
    {
        // CheckVideoSkin checks HasKey(id + "time") before calling this.
        return DateTime.Parse(PlayerPrefs.GetString(id + "time"));
    }

    public float GetVideoSkinTime(string id)
    {
        if (PlayerPrefs.HasKey(id)) return PlayerPrefs.GetFloat(id);
        return 0;
    }

    public void CheckVideoSkin()
    {
        foreach (var item in SkinData.Values)
        {
            // Only skins whose first unlock condition is 6 take part, so UnlockConds1 must have at
            // least one element.
            if (item.UnlockConds1[0] == 6)
            {
                float sec = 0;
                var dead = DateTime.Now;
                if (PlayerPrefs.HasKey(item.ID + "time"))
                {
                    dead = GetVideoSkinDeadline(item.ID);
                }
                else
                {
                    // A trial skin with no stored deadline is locked.
                    LockSkin(item.ID);
                    continue;
                }

                // Once the deadline has passed, the skin is locked and its remaining time is
                // zeroed.
                if (dead < DateTime.Now)
                {
                    LockSkin(item.ID);
                    SetVideoSkinTime(item.ID, 0);
                    continue;
                }

                // While the trial runs, the remaining time is refreshed from now to the deadline.
                sec = TimeTools.GetBetweenSec(DateTime.Now, dead);
                SetVideoSkinTime(item.ID, sec);
            }
        }
    }

    private void LockSkin(string id)
    {
        GarvedexGameKernel.Get<ServerDataMgr>().SetSkinUnlockStatus(id, false);
        SetVideoSkinTime(id, 0);
        // If the locked skin is the one in use, the selection falls back to "2001", the same floor
        // that ServerDataMgr.CurrentSkinID applies.
        if (GarvedexGameKernel.Get<ServerDataMgr>().CurrentSkinID == id)
            GarvedexGameKernel.Get<ServerDataMgr>().CurrentSkinID = "2001";
    }

    /// <summary>
    /// GameController clears both buffs on player death, restart and game end.
    /// </summary>
    public bool HasSpeedBuff { get; set; } = false;

    public bool HasSizeBuff { get; set; } = false;

    public void UnInitialize()
    {
        
    }
}
