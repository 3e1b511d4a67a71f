using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools the cannon game's objects by name; a new one is made from the prefab of that name under Resources/KXPS/Prefabs.
/// </summary>
public class KXPS_ObjectPool
{
    private static KXPS_ObjectPool instance;
    private readonly Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();

    public static KXPS_ObjectPool GetInstance()
    {
        if (instance == null)
        {
            instance = new KXPS_ObjectPool();
        }
        return instance;
    }

    public GameObject GetObj(string name)
    {
        List<GameObject> list;
        if (pool.TryGetValue(name, out list))
        {
            // Objects left behind by a scene change are gone.
            list.RemoveAll(o => o == null);
            if (list.Count > 0)
            {
                GameObject obj = list[0];
                list.RemoveAt(0);
                obj.SetActive(true);
                return obj;
            }
        }
        return Object.Instantiate(Resources.Load<GameObject>("KXPS/Prefabs/" + name));
    }

    public void RecycleGameBoj(GameObject obj)
    {
        obj.SetActive(false);
        if (!pool.ContainsKey(obj.name))
        {
            pool.Add(obj.name, new List<GameObject>());
        }
        pool[obj.name].Add(obj);
    }
}
