// Stand-in for PoolManager's PrefabPool (PathologicalGames): one prefab and the instances a SpawnPool made of it.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class PrefabPool
    {
        public Transform prefab;
        /// <summary>How many inactive instances CreatePrefabPool makes up front.</summary>
        public int preloadAmount = 1;

        internal readonly List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();
        private int madeCount;

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }

        /// <summary>A despawned instance to reuse, or a new inactive one under the pool.</summary>
        internal Transform Take(SpawnPool pool)
        {
            despawned.RemoveAll(t => t == null);
            Transform instance;
            if (despawned.Count > 0)
            {
                instance = despawned[0];
                despawned.RemoveAt(0);
            }
            else
            {
                instance = Make(pool);
            }
            spawned.Add(instance);
            return instance;
        }

        internal Transform Make(SpawnPool pool)
        {
            GameObject obj = Object.Instantiate(prefab.gameObject, pool.transform);
            madeCount++;
            obj.name = prefab.name + madeCount.ToString("000");
            obj.SetActive(false);
            return obj.transform;
        }
    }
}
