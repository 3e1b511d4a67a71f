// Stand-in for PoolManager (PathologicalGames): the table of spawn pools by name. Each SpawnPool adds itself in Awake.
using System.Collections.Generic;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }
}
