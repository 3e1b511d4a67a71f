// Stand-in for QFramework's fluent extensions: Transform local scale setters and string-to-number parsing.
using System.Globalization;
using UnityEngine;

namespace QFramework
{
    public static class TransformScaleExtensions
    {
        public static Transform LocalScale(this Transform self, float scale)
        {
            self.localScale = new Vector3(scale, scale, scale);
            return self;
        }

        public static Transform LocalScale(this Transform self, Vector3 scale)
        {
            self.localScale = scale;
            return self;
        }

        public static Transform LocalScaleY(this Transform self, float y)
        {
            Vector3 scale = self.localScale;
            scale.y = y;
            self.localScale = scale;
            return self;
        }
    }

    public static class StringParseExtensions
    {
        /// <summary>The number in the text, or defaultValue when it is not a whole number.</summary>
        public static int ToInt(this string self, int defaultValue = 0)
        {
            int result;
            return int.TryParse(self, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        public static float ToFloat(this string self, float defaultValue = 0f)
        {
            float result;
            return float.TryParse(self, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }
    }
}

namespace QFramework.Example
{
    // Imported by BlockUseRevivePanel.cs, which uses nothing from it.
    internal static class NamespaceAnchor
    {
    }
}

namespace QF.Example
{
    // Imported by BlockGameOverPanelCol.cs, which uses nothing from it.
    internal static class NamespaceAnchor
    {
    }
}
