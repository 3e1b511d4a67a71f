/*
 * Registers default leaderboard-service values for a new player: a guest UserInfo, a starting
 * count for each skin in LocalDataMgr.SkinData, the current-skin record and one more goods entry.
 * It then refreshes the ranking. GameRank resolves to the BlackHole.Global wrapper, which adds
 * AppConst.mode_id to each call.
 */
using LitJson;
using UnityEngine;
using DalneNor.Base;
using DalneNor.Singleton;
using DalneNor.Log;
using QFramework;
using welvabex;

namespace BlackHole.Global
{
    public class ServerDataInit : CSingleton<ServerDataInit>
    {
        /// <summary>
        /// 初始化服务器数据
        /// </summary>
        public void InitServerData()
        {
            //需要客户端设置默认值的要写上
            /*
             userName：用户昵称
             sex：	0：无，1：男，2：女
             headImgUrl：头像url
             clientinfo	Json格式字段：isvist：1表示游客，0表示非游客
             */
            UserInfo userInfo = new UserInfo()
            {
                userName = "游客" + Random.Range(1000, 9999),
                sex = 0,
                headImgUrl = 0 + string.Empty,
            };

            // The guest name gets a suffix from 1000 to 9998, because integer Random.Range
            // excludes its upper bound. headImgUrl becomes "0".
            GameRank.SetDefaultUserInfo(userInfo);

            foreach (var item in GarvedexGameKernel.Get<LocalDataMgr>().SkinData)
            {
                // The skin whose ID field matches "2001" starts at 1 and all others at 0. The
                // dictionary key, not the ID field, is used as the goods ID.
                if (item.Value.ID == AppConst.defaultSkinID)
                {
                    GameRank.SetDefaultGoodsNum(item.Key.ToInt(0), 1);
                }
                else
                {
                    GameRank.SetDefaultGoodsNum(item.Key.ToInt(0), 0);
                }
            }
            //当前皮肤
            GameRank.SetDefaultGoodsNum(AppConst.currentSkinRecordID.ToInt(0), AppConst.defaultSkinID.ToInt(0));
            //金币
            GameRank.SetDefaultGoodsNum(8848, 0);
            //刷新榜单回调结果
            GameRank.UpdateRankInfo((int retcode) =>
            {
                if (retcode == 0)
                {
                }
                else
                {
                    Debug.Log("Network Error! Cannot init server data.");
                }
            });
        }

    }
}
