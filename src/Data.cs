/*
 * Serializable save data holding scores, guide and first-play flags, volumes, level progress and
 * skin choice, with defaults for a fresh save.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class Data
{

    public int maxScore = 0;
    public bool allLvPass = false;
    public int highestScore_Stack = 0;
    public bool isGuidePass = false;

    //音量大小默认是1 最大
    public double musicVolume = 1.0f;
    public double sfxVolume = 1.0f;

    public bool isFirstBlock = true;

    public bool isFirstPlay=true;

    public int lv = 1;
    public int maxPassLv = 1;
    public int MaxLv = 73;

    public string currentSkinID = "Default"; // 当前选中皮肤
    /// <summary>
    /// Only Default starts unlocked; the other three skins start locked.
    /// </summary>
    public Dictionary<string, bool> skinUnlockDict = new Dictionary<string, bool>() // 各皮肤解锁状态
    {
        {"Default", true},
        {"Woven", false},
        {"Soccer", false},
        {"Retro", false}
    };


}
