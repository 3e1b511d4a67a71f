using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using welvabex;

/// <summary>
/// The cannon game's data: the saved KSPS_Data (a JSON file in the data folder), and the player's profile and the
/// week's leaderboard from the rank server.
/// </summary>
public class KXPS_DataManager : MonoSingleton<KXPS_DataManager>
{
    public string mode_id = "kxps";
    public KSPS_Data GameData;
    public UserInfo UserInfo;
    public List<RankItem> WeekRankInfo;

    private string SavePath { get { return Application.persistentDataPath + "/KSPS_Data.json"; } }

    public static KXPS_DataManager GetInstance()
    {
        return Instance;
    }

    void Awake()
    {
        GameData = File.Exists(SavePath) ? JsonMapper.ToObject<KSPS_Data>(File.ReadAllText(SavePath)) : new KSPS_Data();
        UserInfo = GameRank.getSelfInfo(mode_id);
        GameRank.updateRankInfo(mode_id, "week", delegate (int retcode)
        {
            if (retcode == 0)
            {
                WeekRankInfo = GameRank.getRankInfo(mode_id, "week");
            }
        });
    }

    public void SaveByJson()
    {
        File.WriteAllText(SavePath, JsonMapper.ToJson(GameData));
    }
}
