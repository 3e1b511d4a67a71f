/*
 * Shares the current classic round's players through one static list; a reset empties the list and
 * leaves the property null.
 */
using BlackHole.Player;
using System.Collections.Generic;

namespace BlackHole.Classic
{
    public class ClassicRankData
    {
        public static List<BlackHoleCtrl> SingleRoundPlayers { get; set; }

        public static void ResetRankData()
        {
            SingleRoundPlayers.Clear();
            SingleRoundPlayers = null;
        }
    }
}
