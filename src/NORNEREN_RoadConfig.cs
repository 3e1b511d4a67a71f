/*
 * Serializable road settings: a flag with a chosen road name and a list of road names, which
 * default to false, null and an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class NORNEREN_RoadConfig{

    public bool appoint;
    public string appointRoad;
    public List<string> roadNameList;

    public NORNEREN_RoadConfig()
    {
        appoint = false;
        appointRoad = null;
        roadNameList = new List<string>();
    }

}
