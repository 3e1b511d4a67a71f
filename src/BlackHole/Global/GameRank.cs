using LitJson;
using System.Collections.Generic;
using UnityEngine;

namespace BlackHole.Global
{
	/// <summary>
	/// Thin wrapper that passes mode_id to every leaderboard and item call, so all data stays under
	/// one mode.
	/// </summary>
	public class GameRank
	{
        /// <summary>
        /// 更新排行榜
        /// </summary>
        /// <param name="callback"></param>
        public static void UpdateRankInfo(welvabex.GameRank.UpdateRankInfoCallback callback)
        {
            // The date mode is written here as the literal "all", the same value as rank_mode.
            welvabex.GameRank.updateRankInfo(AppConst.mode_id, "all", callback);
        }
        /// <summary>
        ///  提交得分
        /// </summary>
        /// <param name="score"></param>
        public static void SubmitRankScore(string score, welvabex.GameRank.SubmitRankScoreCallback callback)
        {
            welvabex.GameRank.submitRankScore(AppConst.mode_id, score, callback);
        }

        /// <summary>
        /// 获取排行榜数据
        /// </summary>
        /// <returns></returns>
        public static List<welvabex.RankItem> GetRankInfo()
        {
            // Also uses a literal "all"; changing rank_mode will not affect this call or
            // UpdateRankInfo.
            return welvabex.GameRank.getRankInfo(AppConst.mode_id, "all");
        }
        /// <summary>
        /// 获取自己的名次
        /// </summary>
        /// <returns></returns>
        public static int GetSelfRankId()
        {
            return welvabex.GameRank.getSelfRankId(AppConst.mode_id, AppConst.rank_mode);
        }
        /// <summary>
        /// 获取自己的分数
        /// </summary>
        /// <returns></returns>
        public static string getSelfRankScore()
        {
            return welvabex.GameRank.getSelfRankScore(AppConst.mode_id, AppConst.rank_mode);
        }

        /// <summary>
        /// 设置默认用户信息
        /// </summary>
        /// <param name="userInfo"></param>
        public static void SetDefaultUserInfo(welvabex.UserInfo userInfo)
        {
            // Default profile values used before the server returns real data.
            welvabex.GameRank.setDefaultUserInfo(AppConst.mode_id, userInfo);
        }
        /// <summary>
        /// 获取自己用户信息
        /// </summary>
        /// <returns></returns>
        public static welvabex.UserInfo GetSelfInfo()
        {
            return welvabex.GameRank.getSelfInfo(AppConst.mode_id);
        }
        /// <summary>
        /// 提交玩家信息
        /// </summary>
        /// <param name="userInfo"></param>
        public static void SubmitUserInfo(welvabex.UserInfo userInfo, welvabex.GameRank.SubmitUserInfoCallback callback)
        {
            welvabex.GameRank.submitUserInfo(AppConst.mode_id, userInfo, callback);
        }

        /// <summary>
        /// 设置默认物品数量 addtype=hdfw 加到服务器
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="goodsNum"></param>
        public static void SetDefaultGoodsNum(int goodsId, int goodsNum)
        {
            // Sets the starting count the server uses when the player has no record for this item.
            welvabex.GameRank.setDefaultGoodsNum(AppConst.mode_id, goodsId, goodsNum);
        }

        /// <summary>
        /// 获取自己物品数量
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="defNum"></param>
        /// <returns></returns>
        public static int GetSelfGoods(int goodsId, int defNum = 0)
        {
            // defNum is used when no stored count exists.
            return welvabex.GameRank.getSelfGoods(AppConst.mode_id, goodsId, defNum);
        }
        /// <summary>
        /// 设置自己物品数量
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="goodsNum"></param>
        public static void SetSelfGoods(int goodsId, int goodsNum)
        {
            welvabex.GameRank.setSelfGoods(AppConst.mode_id, goodsId, goodsNum);
        }
        /// <summary>
        /// 增加物品数量
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="goodsNum"></param>
        /// <param name="defNum"></param>
        public static void AddSelfGoods(int goodsId, int goodsNum, int defNum = 0)
        {
            welvabex.GameRank.addSelfGoods(AppConst.mode_id, goodsId, goodsNum, defNum);
        }

        /// <summary>
        /// 使用物品
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="goodsNum"></param>
        /// <param name="defNum"></param>
        /// <returns></returns>
        public static bool UseSelfGoods(int goodsId, int goodsNum, int defNum = 0)
        {
            // Returns whether the use went through; callers should check it before granting
            // effects.
            return welvabex.GameRank.useSelfGoods(AppConst.mode_id, goodsId, goodsNum, defNum);
        }
    }
}
