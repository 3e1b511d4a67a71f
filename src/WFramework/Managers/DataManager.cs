using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using WFramework.Tools;

namespace WFramework.Managers
{
    /// <summary>
    /// The brick, block and stacking games' save data (Data, kept as JSON under WPath.JsonFilePath), the player's
    /// profile on the rank server and the board that the rank pages show.
    /// </summary>
    public class DataManager : WSingleton<DataManager>
    {
        private const string FileName = "GameData.json";
        private Data gameData;
        private welvabex.UserInfo userInfo;

        /// <summary>The board read by WeekRankInfo and submitted to: Tools.mode_id, or RankUI.blockRankId.</summary>
        public static string rankID = Tools.Tools.mode_id;

        /// <summary>Loaded from the JSON file on first use; a new Data when there is none.</summary>
        public Data GameData
        {
            get
            {
                if (gameData == null)
                {
                    string file = WPath.JsonFilePath + FileName;
                    gameData = File.Exists(file) ? JsonMapper.ToObject<Data>(File.ReadAllText(file)) : new Data();
                }
                return gameData;
            }
        }

        /// <summary>The player's profile, from the rank server until the game sets it.</summary>
        public welvabex.UserInfo UserInfo
        {
            get
            {
                if (userInfo == null)
                {
                    userInfo = welvabex.GameRank.getSelfInfo(Tools.Tools.mode_id);
                }
                return userInfo;
            }
            set { userInfo = value; }
        }

        /// <summary>This week's board of rankID.</summary>
        public List<welvabex.RankItem> WeekRankInfo
        {
            get { return welvabex.GameRank.getRankInfo(rankID, "week"); }
        }

        /// <summary>The best stacking score: a worse round does not lower it.</summary>
        public int HighestScore_Stack
        {
            get { return GameData.highestScore_Stack; }
            set
            {
                if (value > GameData.highestScore_Stack)
                {
                    GameData.highestScore_Stack = value;
                    SaveByJson();
                }
            }
        }

        public static void SaveByJson()
        {
            Directory.CreateDirectory(WPath.JsonFilePath);
            File.WriteAllText(WPath.JsonFilePath + FileName, JsonMapper.ToJson(Instance.GameData));
        }
    }
}
