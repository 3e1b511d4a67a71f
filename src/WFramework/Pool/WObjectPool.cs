/*
 * Keeps inactive GameObjects grouped by name for reuse, plus a cache of prefabs loaded through
 * ResourcesManager. GetObj hands out the first pooled object for a name, or instantiates a new
 * copy of the cached prefab and names it after the key. RecycleObj deactivates an object, parents
 * it under the "ObjectPool" holder made in Start, and files it under its current name. An object
 * must keep the name GetObj gave it, or it returns to a different list.
 */
using System.Collections.Generic;
using UnityEngine;
using WFramework.Managers;

namespace WFramework.Pool
{
    public class WObjectPool : WSingleton<WObjectPool>
    {
        ///<summary>
        ///对象池，以及对象的单例
        /// </summary>
        private Dictionary<string, List<GameObject>> pool;
        private Dictionary<string, GameObject> prefabs;
        private GameObject objpool;
        private void Start()
        {
            objpool = new GameObject();
            objpool.name = "ObjectPool";
        }
        public GameObject ObjectPool
        {
            get { return objpool; }
            set { objpool = value; }
        }
        /// <summary>
        /// The dictionaries are built in the constructor, but the holder only exists after Start,
        /// so RecycleObj needs Start to have run or ObjectPool to be set.
        /// </summary>
        private WObjectPool()
        {
            pool = new Dictionary<string, List<GameObject>>();
            prefabs = new Dictionary<string, GameObject>();
        }
        /// <summary>
        /// <para>当池子里有可用对象时，会将第一个可用对象取出</para>
        /// <para>当池子为没有可用对象时，会创建一个新对象 </para>
        /// </summary> 
        public GameObject GetObj(string objName)
        {
            GameObject obj = null;
            //如果对象池里有可用对象
            if (pool.ContainsKey(objName) && pool[objName].Count > 0)
            {
                // A reused object stays parented under the holder; the caller has to re-parent it.
                obj = pool[objName][0];
                obj.SetActive(true);
                pool[objName].Remove(obj);
                return obj;
            }
            // 没有可用对象
            GameObject prefab = null;
            // 当此预制体被生成过时，不用反复创建
            if (prefabs.ContainsKey(objName))
            {
                prefab = prefabs[objName];
            }
            else
            {
                prefab = ResourcesManager.Instance.CreateGameObject(objName);
                // After the first request each prefab stays cached, so a name is loaded through
                // ResourcesManager once; GetPrefab shares this cache.
                prefabs.Add(objName, prefab);
            }
            obj = GameObject.Instantiate(prefab);
            // Instantiate adds "(Clone)" to the name, so the name is reset to the key that
            // RecycleObj will use.
            obj.name = objName;
            return obj;
        }

        /// <summary>
        /// 回收对象，至对象池
        /// </summary>
        public void RecycleObj(GameObject obj)
        {
            obj.transform.SetParent(objpool.transform);
            obj.SetActive(false);
            if (pool.ContainsKey(obj.name))
            {
                pool[obj.name].Add(obj);
            }
            else
            {
                pool.Add(obj.name, new List<GameObject> { obj });
            }
        }
        /// <summary>
        /// 获得预制件
        /// </summary>
        /// <param name="objName"></param>
        /// <returns></returns>
        public GameObject GetPrefab(string objName)
        {
            GameObject prefab = null;
            // 当此预制体被生成过时，不用反复创建
            if (prefabs.ContainsKey(objName))
            {
                prefab = prefabs[objName];
            }
            else
            {
                prefab = ResourcesManager.Instance.CreateGameObject(objName);
                prefabs.Add(objName, prefab);
            }
            return prefab;
        }
    }
}
