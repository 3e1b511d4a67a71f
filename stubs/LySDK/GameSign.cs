// Stand-in for the Ly SDK (welvabex): GameSign, the daily sign-in kept by the game server per mode (same JSON file as GameRank).
using System;
using System.Globalization;

namespace welvabex
{
    public static class GameSign
    {
        /// <summary>retcode: 0 signed, 1 already signed today.</summary>
        public delegate void SignCallback(int retcode);

        private const string DateFormat = "yyyy-MM-dd";

        /// <summary>True when the player has not signed in today.</summary>
        public static bool isNeedSign(string mode)
        {
            LyModeData modeData = LyServer.Load().Find(mode);
            return modeData == null || modeData.lastSignDate != Today();
        }

        /// <summary>Days signed in the current streak.</summary>
        public static int getSignNum(string mode)
        {
            LyModeData modeData = LyServer.Load().Find(mode);
            return modeData == null ? 0 : modeData.signNum;
        }

        /// <summary>Days from the last sign-in to today (0 when signed today or never signed).</summary>
        public static int getLastAndCurrentIntervalSignDay(string mode)
        {
            LyModeData modeData = LyServer.Load().Find(mode);
            DateTime last;
            if (modeData == null || modeData.lastSignDate == null
                || !DateTime.TryParseExact(modeData.lastSignDate, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out last))
            {
                return 0;
            }
            return (int)(DateTime.Now.Date - last.Date).TotalDays;
        }

        public static void resetSignNum(string mode)
        {
            LyServerData data = LyServer.Load();
            data.Mode(mode).signNum = 0;
            LyServer.Save(data);
        }

        public static void sign(string mode, SignCallback callback)
        {
            LyServerData data = LyServer.Load();
            LyModeData modeData = data.Mode(mode);
            int retcode = 1;
            if (modeData.lastSignDate != Today())
            {
                modeData.signNum++;
                modeData.lastSignDate = Today();
                LyServer.Save(data);
                retcode = 0;
            }
            if (callback != null)
            {
                callback(retcode);
            }
        }

        private static string Today()
        {
            return DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture);
        }
    }
}
