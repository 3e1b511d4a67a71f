using UnityEngine;

namespace BlackHole.Battle
{
    /// <summary>Runs a Battle round.</summary>
    public class BattleMgr : MonoBehaviour
    {
        public void PlayerDead()
        {
        }
    }
}
