/*
 * Keeps road objects under a parent, indexed by name, and hands them out. GetRoad activates and
 * returns the entry named "FouthRoad", and GetAllRoad gathers the CurvySpline from every entry.
 */
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;

/// <summary>
/// 道路创建类
/// </summary>
public class NORNEREN_RoadCreate {
    private NORNEREN_RoadConfig m_RoadConfig;
    private GameObject m_roadParent;
    private string m_levelRoadPath = "Prefabs/Road";

    private List<GameObject> m_roadList = new List<GameObject>();
    /// <summary>
    /// Keyed by road name; both getters read only this map.
    /// </summary>
    private Dictionary<string, GameObject> m_roadDir = new Dictionary<string, GameObject>();

    public NORNEREN_RoadCreate(GameObject roadParent)
    {
        m_roadParent = roadParent;
    }

    public GameObject GetRoad()
    {
        GameObject road = null;
        string roadname = "FouthRoad";
        m_roadDir.TryGetValue(roadname, out road);
        road.SetActive(true);

        return road;
    }

    public List<CurvySpline> GetAllRoad()
    {
        List<CurvySpline> allRoad = new List<CurvySpline>();
        foreach (var item in m_roadDir)
        {
            allRoad.Add(item.Value.GetComponent<CurvySpline>());
        }

        return allRoad;
    }


    /// <summary>
    /// 随机道路名字
    /// </summary>
    /// <returns></returns>
    string RandomRoadName()
    {
        string roadName = string.Empty;
        int count = m_RoadConfig.roadNameList.Count;
        // Int Random.Range excludes count, so each list index from 0 to count-1 is equally likely
        // to be picked.
        int ran = Random.Range(0, count);
        roadName = m_RoadConfig.roadNameList[ran];

        return roadName;
    }
}
