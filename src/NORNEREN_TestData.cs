/*
 * Records player positions into XML point files while the game runs, driven by ordered lists of
 * timed rules for barriers and diamonds. Start can delete both files, copies the speed flag to the
 * game controller, picks the first rule of each list and starts the game after 0.1 s. Each frame,
 * the current rule saves the player's transform at its interval, cycling through its direction
 * entries, and gives way to the next rule once elapsed time reaches its endTime. Both sequences
 * share m_startCount and m_loopCount, so a save or rule change in one also shifts the direction
 * index of the other.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class NORNEREN_TestData : MonoBehaviour
{
    public CreateGo m_CreateBarrier = new CreateGo();

    public CreateGo m_CreateDiamond = new CreateGo();

    public bool m_CanCreate;

    public string PointBarrierFileName;

    public string PointDiamondFileName;

    public bool isRestartCreate;
    string path;

    public bool m_CanAddSpeed;

    public bool isCreateBarrier;

    private int battierstartIndex = 0;
    private int battierendIndex;
    private CreateRule m_barrierCreateRule;
    private float barriertimer = 0;

    private float barrierintervalTime = 0;

    private int diamondstartIndex = 0;
    private int diamondendIndex;
    private CreateRule m_diamondCreateRule;
    private float diamondtimer = 0;

    private float diamondintervalTime;
    // Use this for initialization
    void Start()
    {
        path = string.Format("{0}/{1}.xml", Application.streamingAssetsPath, PointBarrierFileName);
        // With isRestartCreate set, both files are removed so recording begins from empty point
        // lists instead of appending to earlier runs.
        if (isRestartCreate)
        {
            if (File.Exists(string.Format("{0}/{1}.xml", Application.streamingAssetsPath, PointBarrierFileName)))
            {
                File.Delete(string.Format("{0}/{1}.xml", Application.streamingAssetsPath, PointBarrierFileName));
            }
            if (File.Exists(string.Format("{0}/{1}.xml", Application.streamingAssetsPath, PointDiamondFileName)))
            {
                File.Delete(string.Format("{0}/{1}.xml", Application.streamingAssetsPath, PointDiamondFileName));
            }
        }
        NORNEREN_RushGameControl.inistace.CanAddSpeed = m_CanAddSpeed;
        // End indexes are the list counts; once a rule index reaches them the sequence is finished
        // and its current rule becomes null.
        battierendIndex = m_CreateBarrier.m_createRuleList.Count;
        if (m_CreateBarrier != null && m_CreateBarrier.m_createRuleList.Count > 0)
        {
            m_barrierCreateRule = m_CreateBarrier.m_createRuleList[battierstartIndex];
        }

        diamondendIndex = m_CreateDiamond.m_createRuleList.Count;
        if (m_CreateDiamond != null && m_CreateDiamond.m_createRuleList.Count > 0)
        {
            m_diamondCreateRule = m_CreateDiamond.m_createRuleList[battierstartIndex];
        }
        StartCoroutine(StartG());
    }
    private IEnumerator StartG()
    {
        yield return new WaitForSeconds(0.1f);
        NORNEREN_RushGameControl.inistace.StartGame();
    }

    // Update is called once per frame
    void Update()
    {
        // Recording runs only while creation is enabled, a player control exists and the game
        // reports it is running.
        if (m_CanCreate && NORNEREN_RushGameControl.inistace.m_playerControl != null && NORNEREN_RushGameControl.inistace.IsRun)
        {
            if (isCreateBarrier && m_barrierCreateRule != null)
            {
                CreateBarrier();
            }
            if (isCreateBarrier && m_diamondCreateRule != null)
            {
                CreateDiamond();
            }
        }
    }
    int m_startCount = 0;
    int m_loopCount = 0;

    /// <summary>
    /// barriertimer is never reset between rules, so each endTime counts from when barrier
    /// recording began: with endTimes 5 and 8, the first rule ends after 5 s and the second after 3
    /// more.
    /// </summary>
    private void CreateBarrier()
    {
        barriertimer += Time.deltaTime;
        // A rule with isCreate false saves nothing but still counts time, acting as a pause until
        // its endTime.
        if (m_barrierCreateRule.isCreate)
        {
            m_loopCount = m_barrierCreateRule.m_DirList.Count;
            // An empty direction list returns here every frame, before the endTime check, so the
            // sequence stays on this rule.
            if (m_loopCount <= 0)
            {
                Debug.LogError("未设置方向数组，请设置");
                return;
            }
            barrierintervalTime += Time.deltaTime;
            // The accumulator is zeroed on each save, dropping any overshoot; with intervalTime
            // 0.5 and 0.3 s frames, saves land about every 0.6 s.
            if (barrierintervalTime >= m_barrierCreateRule.intervalTime)
            {
                Debug.Log(NORNEREN_RushGameControl.inistace.m_player.transform.position);
                // Directions cycle by modulo: with a three-entry list and m_startCount 4, entry 1
                // is used.
                SavePoint(PointBarrierFileName, NORNEREN_RushGameControl.inistace.m_player.transform, m_barrierCreateRule.m_DirList[m_startCount % m_loopCount].bT, m_barrierCreateRule.m_DirList[m_startCount % m_loopCount].dir);
                m_startCount++;
                barrierintervalTime = 0;
            }
        }

        if (barriertimer >= m_barrierCreateRule.endTime)
        {
            battierstartIndex++;
            // Restarting the count makes the next rule begin at its first direction entry.
            m_startCount = 0;
            if (battierstartIndex < battierendIndex)
            {
                m_barrierCreateRule = m_CreateBarrier.m_createRuleList[battierstartIndex];
            }
            else
            {
                m_barrierCreateRule = null;
            }
        }
    }

    private void CreateDiamond()
    {
        // Same flow as CreateBarrier, with its own timers and rule index over the diamond list.
        diamondtimer += Time.deltaTime;
        if (m_diamondCreateRule.isCreate)
        {
            m_loopCount = m_diamondCreateRule.m_DirList.Count;
            if (m_loopCount <= 0)
            {
                Debug.LogError("未设置方向数组，请设置");
                return;
            }
            diamondintervalTime += Time.deltaTime;
            if (diamondintervalTime >= m_diamondCreateRule.intervalTime)
            {
                SavePoint(PointDiamondFileName, NORNEREN_RushGameControl.inistace.m_player.transform, m_diamondCreateRule.m_DirList[m_startCount % m_loopCount].bT, m_diamondCreateRule.m_DirList[m_startCount % m_loopCount].dir);
                m_startCount++;
                diamondintervalTime = 0;
            }
        }

        if (diamondtimer >= m_diamondCreateRule.endTime)
        {
            diamondstartIndex++;
            m_startCount = 0;
            if (diamondstartIndex < diamondendIndex)
            {
                m_diamondCreateRule = m_CreateDiamond.m_createRuleList[diamondstartIndex];
            }
            else
            {
                m_diamondCreateRule = null;
            }
        }
    }

    /// <summary>
    /// Reads the whole file when it exists, appends one point and writes the full list back, so
    /// every save is a full read and write. A point's index is the list count before adding, which
    /// is its position in the file: the first point gets 0.
    /// </summary>
    private void SavePoint(string fileName, Transform tr, BarrierType.BT type, int refdir)
    {
        PointList m_PointList;
        if (!File.Exists(string.Format("{0}/{1}.xml", Application.streamingAssetsPath, fileName)))
        {
            m_PointList = new PointList();
        }
        else
        {
            m_PointList = NORNEREN_Config.GetObjByXml<PointList>(fileName + ".xml", Application.streamingAssetsPath);
        }

        Vector3 pos = tr.position;
        // Rotation is kept as Euler angles in degrees.
        Vector3 rot = tr.rotation.eulerAngles;

        PointList.Point point = new PointList.Point { m_type = type, index = m_PointList.m_pointList.Count, position = pos, rotation = rot, dir = refdir };

        m_PointList.m_pointList.Add(point);

        NORNEREN_Config.SaveObjInXml<PointList>(m_PointList, fileName + ".xml", Application.streamingAssetsPath);
    }
}


[System.Serializable]
public class CreateGo
{
    public List<CreateRule> m_createRuleList = new List<CreateRule>();
}

[System.Serializable]
public class CreateRule
{
    public float startTime;
    public float endTime;
    public float intervalTime = 0.5f;
    public bool isCreate = true;

    public List<BarrierType> m_DirList = new List<BarrierType>();
}

[System.Serializable]
public class BarrierType
{
    public enum BT
    {
        Barrier,
        Diamond
    }
    public BT bT;

    public int dir;
}

[System.Serializable]
public class PointList
{
    [System.Serializable]
    public class Point
    {
        public BarrierType.BT m_type;
        public int index;
        public Vector3 position;
        public Vector3 rotation;

        //标识方向
        public int dir;
    }
    public List<Point> m_pointList = new List<Point>();
}
