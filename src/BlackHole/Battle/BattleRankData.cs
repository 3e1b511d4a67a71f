using System.Collections.Generic;
using BlackHole.Player;
using BlackHole.SceneObject;

namespace BlackHole.Battle
{
    /// <summary>
    /// The state of a Battle round: its holes, the player's kills and killer, whether the player is out,
    /// and the prop that turns into the buff.
    /// </summary>
    public static class BattleRankData
    {
        public static List<BlackHoleCtrl> SingleRoundPlayers { get; set; }

        public static int PlayerKill { get; private set; }

        public static string KillName { get; private set; }

        public static bool IsPlayerDead { get; set; }

        public static Obj_BattleModeBuff BuffObj { get; set; }

        public static void AddPlayerKill()
        {
            PlayerKill++;
        }

        public static void SetKillName(string name)
        {
            KillName = name;
        }

        public static void ResetRankData()
        {
            if (SingleRoundPlayers != null) SingleRoundPlayers.Clear();
            SingleRoundPlayers = null;
            PlayerKill = 0;
            KillName = null;
            IsPlayerDead = false;
            BuffObj = null;
        }
    }
}
