using System.Collections.Generic;
using UnityEngine;
using WFramework;

namespace StackingUp.Managers
{
    /// <summary>
    /// The stacking game's colours: each new block steps from one ColorData's block colour toward the next one's, and
    /// the background takes the next ColorData's colours when a step is complete.
    /// </summary>
    public class MatColorManager : WSingleton<MatColorManager>
    {
        private const int StacksPerColor = 10;
        private List<ColorData> skinColorDataList;
        private List<ColorData> colorDataList;
        private int colorIndex, step;

        public Color StackColor { get; private set; }
        public Color BgTopColor { get; private set; }
        public Color BgBottomColor { get; private set; }

        /// <summary>The current skin's own colours, used instead of DataSetter's.</summary>
        public void SetColorDataList(List<ColorData> list)
        {
            skinColorDataList = list;
        }

        public void ResetGradientData()
        {
            DataSetter setter = WSingleton<DataSetter>.Instance;
            colorDataList = skinColorDataList ?? (setter.isColorTesting ? setter.testColorDataList : setter.colorDataList);
            colorIndex = setter.setBeginColorData ? setter.beginColorListIndex % colorDataList.Count : 0;
            step = 0;
            StackColor = colorDataList[colorIndex].stackColor;
        }

        public void ColorGradient(out bool bgShouldChange)
        {
            step++;
            bgShouldChange = step >= StacksPerColor;
            if (bgShouldChange)
            {
                step = 0;
                colorIndex = (colorIndex + 1) % colorDataList.Count;
            }
            ColorData next = colorDataList[(colorIndex + 1) % colorDataList.Count];
            StackColor = Color.Lerp(colorDataList[colorIndex].stackColor, next.stackColor, step / (float)StacksPerColor);
        }

        /// <summary>The background's colours: the current ColorData's, or two of DataSetter's backgroundColors at random.</summary>
        public void SetBackgroundColor(bool random)
        {
            Color[] colors = WSingleton<DataSetter>.Instance.backgroundColors;
            if (random && colors.Length > 0)
            {
                BgTopColor = colors[Random.Range(0, colors.Length)];
                BgBottomColor = colors[Random.Range(0, colors.Length)];
            }
            else
            {
                BgTopColor = colorDataList[colorIndex].bgTopColor;
                BgBottomColor = colorDataList[colorIndex].bgBottomColor;
            }
        }
    }
}
