/*
 * Holds game-wide settings as public static fields: frame and screen targets, object names, skin
 * and leaderboard IDs, resource load paths and scene names. They are static fields rather than
 * const, so they can be reassigned at runtime, and readers such as GameRank and ServerDataInit see
 * the current value.
 */
using DalneNor.Singleton;
using LitJson;
using UnityEngine;

namespace BlackHole.Global
{
    public static class AppConst
    {
        public static int appTargetFrame = 60;
        public static int appTargetWidth = 1080;
        public static int appTargetHeight = 1920;

        public static string playerCameraName = "ScaleSyncHolder_PlayerCamera";
        public static string joyStickName = "playerJoystick";
        /// <summary>
        /// ServerDataInit starts this skin at a count of 1 and stores 2001 as the default count of
        /// the currentSkinRecordID entry.
        /// </summary>
        public static string defaultSkinID = "2001";

        //当前皮肤记录的物品ID
        public static string currentSkinRecordID = "3000";

        /// <summary>
        /// 排行榜模式ID
        /// </summary>
        public static string mode_id = "hddts";
        /// <summary>
        /// 排行榜日期排序方式
        /// </summary>
        public static string rank_mode = "all";

        /// <summary>
        /// This is a format template: string.Format with "X" gives "hddzz/JsonConfig/X". The other
        /// load paths end in a slash, so a file name is appended directly.
        /// </summary>
        public static string jsonFilePath = "hddzz/JsonConfig/{0}";
        public static string UIPrefabLoadPath = "Prefabs/UI/";
        public static string blackHolePrefabLoadPath = "hddzz/Prefabs/BlackHoles/";
        public static string blackHoleAnimPrefabLoadPath = "hddzz/Prefabs/BlackHoles/Anim/";
        public static string scenePrefabLoadPath = "hddzz/Prefabs/SceneObj/";
        public static string audioPrefabLoadPath = "hddzz/Prefabs/Audio/";
        public static string spriteLoadPath = "hddzz/Sprites/";
        public static string playerSpriteLoadPath = "hddzz/Sprites/Player/Skin/";
        public static string audiosLoadPath = "hddzz/Audios/";
        public static string materialLoadPath = "hddzz/Materials/";

        public static string loaderSceneName = "GameLoader";
        public static string singleSceneName = "GameScene_Single";
        public static string classicSceneName = "GameScene_Classic";
        public static string battleSceneName = "GameScene_Battle";
    }
}
