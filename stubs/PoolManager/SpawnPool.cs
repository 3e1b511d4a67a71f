// Stand-in for PoolManager's SpawnPool (PathologicalGames): a scene component that spawns prefab instances, reusing
// the despawned ones. Spawn activates an instance and sends it OnSpawned; Despawn sends OnDespawned and deactivates it.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        /// <summary>The name in PoolManager.Pools; the object's name when left empty.</summary>
        public string poolName = "";
        /// <summary>Resources paths of the prefabs this pool offers from the start (the inspector's prefab list).</summary>
        public List<string> prefabPaths = new List<string>();

        private readonly Dictionary<string, Transform> prefabsByName = new Dictionary<string, Transform>();
        private readonly List<PrefabPool> prefabPools = new List<PrefabPool>();
        private readonly Dictionary<Transform, PrefabPool> poolOfInstance = new Dictionary<Transform, PrefabPool>();

        /// <summary>The prefabs of this pool by name.</summary>
        public Dictionary<string, Transform> prefabs { get { return prefabsByName; } }

        private void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
            {
                poolName = gameObject.name;
            }
            PoolManager.Pools[poolName] = this;
            if (prefabPaths != null)
            {
                foreach (string path in prefabPaths)
                {
                    GameObject prefab = Resources.Load<GameObject>(path);
                    if (prefab == null)
                    {
                        Debug.LogError("SpawnPool " + poolName + ": no prefab at " + path);
                        continue;
                    }
                    CreatePrefabPool(new PrefabPool(prefab.transform) { preloadAmount = 0 });
                }
            }
        }

        private void OnDestroy()
        {
            SpawnPool registered;
            if (PoolManager.Pools.TryGetValue(poolName ?? "", out registered) && ReferenceEquals(registered, this))
            {
                PoolManager.Pools.Remove(poolName);
            }
        }

        /// <summary>Adds a prefab to the pool and makes its preloadAmount instances, inactive under the pool.</summary>
        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            string prefabName = prefabPool.prefab.name;
            if (prefabsByName.ContainsKey(prefabName))
            {
                Debug.LogWarning("SpawnPool " + poolName + ": a prefab named " + prefabName + " is already in the pool");
                return;
            }
            prefabsByName[prefabName] = prefabPool.prefab;
            prefabPools.Add(prefabPool);
            for (int i = 0; i < prefabPool.preloadAmount; i++)
            {
                Transform instance = prefabPool.Make(this);
                poolOfInstance[instance] = prefabPool;
                prefabPool.despawned.Add(instance);
            }
        }

        /// <summary>An instance of the named prefab, under the pool at the origin.</summary>
        public Transform Spawn(string prefabName)
        {
            return Spawn(FindPool(prefabName), Vector3.zero, Quaternion.identity, transform);
        }

        /// <summary>An instance of the named prefab, under parent at its position and rotation.</summary>
        public Transform Spawn(string prefabName, Transform parent)
        {
            return Spawn(FindPool(prefabName), parent.position, parent.rotation, parent);
        }

        public Transform Spawn(string prefabName, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Spawn(FindPool(prefabName), position, rotation, parent);
        }

        /// <summary>An instance of prefab, under the pool; a prefab new to the pool gets its own prefab pool.</summary>
        public Transform Spawn(GameObject prefab)
        {
            PrefabPool prefabPool = prefabPools.Find(p => p.prefab == prefab.transform);
            if (prefabPool == null)
            {
                prefabPool = new PrefabPool(prefab.transform) { preloadAmount = 0 };
                CreatePrefabPool(prefabPool);
            }
            return Spawn(prefabPool, Vector3.zero, Quaternion.identity, transform);
        }

        public void Despawn(Transform instance)
        {
            Despawn(instance, transform);
        }

        /// <summary>Sends OnDespawned, deactivates the instance and puts it under parent, ready for reuse.</summary>
        public void Despawn(Transform instance, Transform parent)
        {
            PrefabPool prefabPool;
            if (instance == null || !poolOfInstance.TryGetValue(instance, out prefabPool))
            {
                Debug.LogWarning("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
                return;
            }
            if (!prefabPool.spawned.Remove(instance))
            {
                return;
            }
            instance.gameObject.SendMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
            instance.gameObject.SetActive(false);
            instance.SetParent(parent, false);
            prefabPool.despawned.Add(instance);
        }

        private PrefabPool FindPool(string prefabName)
        {
            Transform prefab;
            if (!prefabsByName.TryGetValue(prefabName, out prefab))
            {
                throw new KeyNotFoundException("SpawnPool " + poolName + " has no prefab named " + prefabName);
            }
            return prefabPools.Find(p => p.prefab == prefab);
        }

        private Transform Spawn(PrefabPool prefabPool, Vector3 position, Quaternion rotation, Transform parent)
        {
            Transform instance = prefabPool.Take(this);
            poolOfInstance[instance] = prefabPool;
            instance.SetParent(parent, false);
            instance.position = position;
            instance.rotation = rotation;
            instance.gameObject.SetActive(true);
            instance.gameObject.SendMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
            return instance;
        }
    }
}
