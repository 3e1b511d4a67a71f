using System;
using System.Collections.Generic;
using UnityEngine;

namespace WFramework
{
    /// <summary>One stacking skin of DataSetter's list: its ID (a key of Data.skinUnlockDict), looks and unlock rule.</summary>
    [Serializable]
    public class SkinData
    {
        public enum SkinUnlockType { Score, Video }

        public string skinID;
        public bool clipUV;
        public List<ColorData> colorDataList = new List<ColorData>();
        public bool isBgGradient;
        public Color fixedBgTopColor;
        public Color fixedBgBottomColor;
        public SkinUnlockType skinUnlockType;
        public int unlockConditionValue;
        public string unlockConditionText;
    }
}
