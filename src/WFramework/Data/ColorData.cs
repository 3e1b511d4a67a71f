using System;
using UnityEngine;

namespace WFramework
{
    /// <summary>One step of the stacking game's colour gradient: the blocks' colour and the background's two colours.</summary>
    [Serializable]
    public class ColorData
    {
        public Color stackColor;
        public Color bgTopColor;
        public Color bgBottomColor;
    }
}
