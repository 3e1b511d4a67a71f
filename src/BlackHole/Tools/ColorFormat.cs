/*
 * Turns a six-digit hex string into a Unity colour: "ff8000" gives red 1, green 128/255, blue 0,
 * alpha 1.
 */
using System.Globalization;
using UnityEngine;

namespace BlackHole.Tools
{
    public static class ColorFormat
    {
        /// <summary>"rrggbb" (no '#') as a colour.</summary>
        public static Color HexToRGB(string hex)
        {
            int rgb = int.Parse(hex, NumberStyles.HexNumber);
            return new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
        }
    }
}
