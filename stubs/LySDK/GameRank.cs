// Stand-in for the Ly SDK (welvabex): GameRank, the rank server (profile, goods counts, scores and leaderboards per mode).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace welvabex
{
    public static class GameRank
    {
        /// <summary>retcode: 0 success, 1 failed, -1 network error.</summary>
        public delegate void UpdateRankInfoCallback(int retcode);

        /// <summary>retcode: 0 success, 1 failed, -1 network error.</summary>
        public delegate void SubmitRankScoreCallback(int retcode);

        /// <summary>retcode: 0 success, 1 failed, -1 network error.</summary>
        public delegate void SubmitUserInfoCallback(int retcode);

        private const int MaxRankRows = 100;

        // Goods counts used while the player has no record of an item (sent by the game at each start).
        private static readonly Dictionary<string, int> defaultGoods = new Dictionary<string, int>();

        // ---- profile ----

        /// <summary>Creates the player's profile for the mode from these values if the server has none yet.</summary>
        public static void setDefaultUserInfo(string mode, UserInfo userInfo)
        {
            if (userInfo == null)
            {
                return;
            }
            LyServerData data = LyServer.Load();
            LyModeData modeData = data.Mode(mode);
            if (modeData.user == null)
            {
                modeData.user = ToProfile(userInfo);
                LyServer.Save(data);
            }
        }

        /// <summary>
        /// The player's profile for the mode (the one set for another mode when this mode has none),
        /// with score_all the best score ever submitted in the mode.
        /// </summary>
        public static UserInfo getSelfInfo(string mode)
        {
            LyServerData data = LyServer.Load();
            LyModeData modeData = data.Find(mode);
            LyProfile profile = SelfProfile(data, mode);
            LyScore best = modeData == null ? null : Best(modeData, "all");
            return new UserInfo
            {
                userName = profile.userName,
                sex = profile.sex,
                headImgUrl = profile.headImgUrl,
                score_all = best == null ? string.Empty : best.score.ToString(),
            };
        }

        public static void submitUserInfo(string mode, UserInfo userInfo, SubmitUserInfoCallback callback)
        {
            int retcode = 1;
            if (userInfo != null && !string.IsNullOrEmpty(userInfo.userName))
            {
                LyServerData data = LyServer.Load();
                data.Mode(mode).user = ToProfile(userInfo);
                LyServer.Save(data);
                retcode = 0;
            }
            if (callback != null)
            {
                callback(retcode);
            }
        }

        // ---- goods ----

        public static void setDefaultGoodsNum(string mode, int goodsId, int goodsNum)
        {
            defaultGoods[GoodsKey(mode, goodsId)] = goodsNum;
        }

        /// <summary>The stored count, else the default the game registered, else defNum.</summary>
        public static int getSelfGoods(string mode, int goodsId, int defNum = 0)
        {
            return Goods(LyServer.Load().Find(mode), mode, goodsId, defNum);
        }

        public static void setSelfGoods(string mode, int goodsId, int goodsNum)
        {
            LyServerData data = LyServer.Load();
            data.Mode(mode).goods[goodsId] = goodsNum;
            LyServer.Save(data);
        }

        public static void addSelfGoods(string mode, int goodsId, int goodsNum, int defNum = 0)
        {
            LyServerData data = LyServer.Load();
            LyModeData modeData = data.Mode(mode);
            modeData.goods[goodsId] = Goods(modeData, mode, goodsId, defNum) + goodsNum;
            LyServer.Save(data);
        }

        /// <summary>Takes goodsNum away if there are enough; returns whether it did.</summary>
        public static bool useSelfGoods(string mode, int goodsId, int goodsNum, int defNum = 0)
        {
            LyServerData data = LyServer.Load();
            LyModeData modeData = data.Mode(mode);
            int have = Goods(modeData, mode, goodsId, defNum);
            if (have < goodsNum)
            {
                return false;
            }
            modeData.goods[goodsId] = have - goodsNum;
            LyServer.Save(data);
            return true;
        }

        // ---- scores and leaderboards ----

        /// <summary>The boards are computed on each read, so a refresh always succeeds.</summary>
        public static void updateRankInfo(string mode, string dateMode, UpdateRankInfoCallback callback)
        {
            if (callback != null)
            {
                callback(0);
            }
        }

        /// <summary>Records a score (a whole number); anything else fails with 1.</summary>
        public static void submitRankScore(string mode, string score, SubmitRankScoreCallback callback)
        {
            long value;
            int retcode = 1;
            if (score != null && long.TryParse(score.Trim(), out value))
            {
                LyServerData data = LyServer.Load();
                data.Mode(mode).scores.Add(new LyScore { score = value, time = System.DateTime.Now });
                LyServer.Save(data);
                retcode = 0;
            }
            else
            {
                Debug.LogWarning("[GameRank] rejected score \"" + score + "\"");
            }
            if (callback != null)
            {
                callback(retcode);
            }
        }

        /// <summary>One row per player, its best score in the date mode's period, highest first, numbered from 1 (at most 100 rows).</summary>
        public static List<RankItem> getRankInfo(string mode, string dateMode)
        {
            LyServerData data = LyServer.Load();
            List<RankItem> list = new List<RankItem>();
            LyModeData modeData = data.Find(mode);
            if (modeData == null)
            {
                return list;
            }
            LyProfile profile = SelfProfile(data, mode);
            List<LyScore> scores = Ranked(modeData, dateMode);
            for (int i = 0; i < scores.Count && i < MaxRankRows; i++)
            {
                bool own = scores[i].userName == null;
                list.Add(new RankItem
                {
                    rankId = i + 1,
                    userName = own ? profile.userName : scores[i].userName,
                    headImgUrl = own ? profile.headImgUrl : scores[i].headImgUrl,
                    score = scores[i].score.ToString(),
                });
            }
            return list;
        }

        /// <summary>The place of the player's row in that list, or -1 when not on it.</summary>
        public static int getSelfRankId(string mode, string dateMode)
        {
            LyModeData modeData = LyServer.Load().Find(mode);
            if (modeData == null)
            {
                return -1;
            }
            int index = Ranked(modeData, dateMode).FindIndex(s => s.userName == null);
            return index >= 0 && index < MaxRankRows ? index + 1 : -1;
        }

        /// <summary>The player's best score in the period, or "" when none.</summary>
        public static string getSelfRankScore(string mode, string dateMode)
        {
            LyModeData modeData = LyServer.Load().Find(mode);
            LyScore best = modeData == null ? null : Best(modeData, dateMode);
            return best == null ? string.Empty : best.score.ToString();
        }

        // ---- helpers ----

        private static string GoodsKey(string mode, int goodsId)
        {
            return (mode ?? string.Empty) + "#" + goodsId;
        }

        private static int Goods(LyModeData modeData, string mode, int goodsId, int defNum)
        {
            int count;
            if (modeData != null && modeData.goods.TryGetValue(goodsId, out count))
            {
                return count;
            }
            if (defaultGoods.TryGetValue(GoodsKey(mode, goodsId), out count))
            {
                return count;
            }
            return defNum;
        }

        private static List<LyScore> Ranked(LyModeData modeData, string dateMode)
        {
            System.DateTime start = LyServer.PeriodStart(dateMode);
            // Each player's best (the player's own rows have no userName), highest first; OrderByDescending keeps
            // equal scores in submission order.
            return modeData.scores.Where(s => s.time >= start).GroupBy(s => s.userName)
                .Select(g => g.OrderByDescending(s => s.score).First()).OrderByDescending(s => s.score).ToList();
        }

        private static LyScore Best(LyModeData modeData, string dateMode)
        {
            return Ranked(modeData, dateMode).FirstOrDefault(s => s.userName == null);
        }

        private static LyProfile SelfProfile(LyServerData data, string mode)
        {
            LyModeData modeData = data.Find(mode);
            if (modeData != null && modeData.user != null)
            {
                return modeData.user;
            }
            foreach (LyModeData other in data.modes.Values)
            {
                if (other.user != null)
                {
                    return other.user;
                }
            }
            return new LyProfile { userName = string.Empty, sex = 0, headImgUrl = "0" };
        }

        private static LyProfile ToProfile(UserInfo userInfo)
        {
            return new LyProfile
            {
                userName = userInfo.userName ?? string.Empty,
                sex = userInfo.sex,
                headImgUrl = userInfo.headImgUrl ?? "0",
            };
        }
    }
}
