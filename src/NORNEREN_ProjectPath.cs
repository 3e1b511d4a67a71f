/*
 * Caches Unity's data, StreamingAssets and persistent data paths when the singleton is first
 * accessed and builds a log file path from them. It also maps config file names to files under
 * StreamingAssets/DataConfig. Callers go through NORNEREN_CSharpSingleton, so the values are
 * filled before any getter is read.
 */
using UnityEngine;

public class NORNEREN_ProjectPath : NORNEREN_CSharpSingleton<NORNEREN_ProjectPath>, NORNEREN_IInitialize
{
    private string m_dataPath;               //数据资源
    private string m_streamingAssetPath;     //流资源路径
    private string m_persistentDataPath;     //持久化data路径
    private string m_outLogPath;

    public void Initialize()
    {
        m_dataPath = Application.dataPath;
        m_streamingAssetPath = Application.streamingAssetsPath;
        m_persistentDataPath = Application.persistentDataPath;
        // Reads the PersistentDataPath property, so it must run after m_persistentDataPath is set
        // on the previous line.
        m_outLogPath = string.Format("{0}/{1}", PersistentDataPath, "Log.txt");
    }

    public string DataPath
    {
        get { return m_dataPath; }
    }

    public string StreamingAssetPath
    {
        get { return m_streamingAssetPath; }
    }

    public string PersistentDataPath
    {
        get { return m_persistentDataPath; }
    }

    public string OutLogPath
    {
        get { return m_outLogPath; }
    }

    /// <summary>
    /// ConfigPath("Item") gives streamingAssetsPath + "/DataConfig/Item.data"; the caller passes no
    /// extension.
    /// </summary>
    public string ConfigPath(string fileName)
    {
        return m_streamingAssetPath + "/DataConfig/" + fileName + ".data";
    }



    /// <summary>
    /// Clears only three paths; m_outLogPath keeps its value.
    /// </summary>
    public void UnInitialize()
    {
        m_dataPath = null;
        m_streamingAssetPath = null;
        m_persistentDataPath = null;
    }
}
