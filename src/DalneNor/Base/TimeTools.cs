using System;

namespace DalneNor.Base
{
    public static class TimeTools
    {
        /// <summary>Seconds from one time to another, negative when the second is earlier.</summary>
        public static float GetBetweenSec(DateTime from, DateTime to)
        {
            return (float)(to - from).TotalSeconds;
        }

        /// <summary>Seconds as "mm:ss".</summary>
        public static string FormatTwoTime(int seconds)
        {
            return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
        }
    }
}
