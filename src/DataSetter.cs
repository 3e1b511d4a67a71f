/*
 * Holds inspector-set game data (colours, skins, diamond costs, StackingUp tuning) that other code
 * reads through the singleton instance. At Start it applies debug flags that wipe or overwrite
 * saved progress, and each flag that touches GameData saves the JSON at once.
 */
using System.Collections.Generic;
using UnityEngine;
using WFramework;
using WFramework.Managers;

/// <summary>
/// 游戏中数据配置总件
/// </summary>
public class DataSetter : WSingleton<DataSetter>
{
    /// <summary>
    /// Cached in Start, so it is null before Start runs.
    /// </summary>
    private DataManager dataManager;

    [Header("材质颜色渐变参数")]
    [Tooltip("背景图颜色渐变中可调用的色度")]
    public Color[] backgroundColors;
    [Tooltip("默认颜色数据列表")]
    public List<ColorData> colorDataList;
    public bool setBeginColorData;
    public int beginColorListIndex;

    public bool isColorTesting;
    public List<ColorData> testColorDataList;
    [Tooltip("StackingUp皮肤数据列表")]
    public List<SkinData> skinDataList;

    [Header("货币类参数")]
    [Tooltip("签到各天的钻石奖励数")]
    public int[] signInDiamondRewards;
    [Tooltip("叠塔模式_各次复活所需的钻石数")]
    public int[] reviveDiamondPrize_StackingUp;
    [Tooltip("积木模式_各次复活所需的钻石数")]
    public int[] reviveDiamondPrize_BuildingBlock;

    [Header("PlayerPrefs")]
    public bool deleteSkinUnlockData;

    [Header("GameData Json")]
    public bool deleteGuideRecord;
    public bool deleteHighestScore;
    public bool setHighestScore;
    public int highestScore;

    [Header("StackingUp自动游玩脚本")]
    public bool isAutoControl;

    /// <summary>
    /// Returned by GetLevelID; kept as a string with default "1".
    /// </summary>
    public string levelID = "1";

    [Header("StackingUp参数")]
    [Tooltip("层块完成一次单向移动的基础时长")]
    public float baseMoveTime = 1.6f;
    [Tooltip("Combo >= 8 时，当前移动时间的调整比例")]
    public float currentMoveTimeAdjustRatio = 0.9f;
    [Tooltip("完美重合所允许的最大位置误差")]
    public float matchPosErrorRange = 0.2f;
    [Tooltip("延长层块所需的Combo数")]
    public int maxComboForResize = 8;

    void Start()
    {
        dataManager = WSingleton<DataManager>.Instance;

        if (deleteSkinUnlockData)
        {
            // Starts at 1, so the first skinName entry keeps its two PlayerPrefs keys.
            for (int i = 1; i < SkinDataDeprecated.skinName.Length; i++)
            {
                string skinName = SkinDataDeprecated.skinName[i];
                PlayerPrefs.DeleteKey("SkinUnlockShow_" + skinName);
                PlayerPrefs.DeleteKey("SkinUnlockHasShown_" + skinName);
            }
        }

        if (deleteGuideRecord)
        {
            dataManager.GameData.isGuidePass = false;
            DataManager.SaveByJson();
        }

        if (deleteHighestScore)
        {
            dataManager.GameData.highestScore_Stack = 0;
            DataManager.SaveByJson();
        }

        // Runs after the delete step, so with both flags on, the saved high score ends as
        // highestScore rather than 0.
        if (setHighestScore)
        {
            dataManager.GameData.highestScore_Stack = highestScore;
            DataManager.SaveByJson();
        }
    }

    /// <summary>
    /// Returns the inspector value as-is, without parsing or checking it.
    /// </summary>
    public string GetLevelID()
    {
        return levelID;
    }

}
