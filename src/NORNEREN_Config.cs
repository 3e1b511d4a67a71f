/*
 * Reads and writes objects as JSON or XML files in a directory the caller gives, and reads XML
 * from TextAssets in Resources. Each file path is built as path + "//" + name, and each save
 * deletes any existing file before writing a new one. The loaders differ on failure: GetObjByJson
 * returns default(T) when the file can't be opened, while both XML loaders return a newly
 * constructed T when the file or asset is missing.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// 数据配置
/// </summary>
public class NORNEREN_Config
{
    #region Unity自带序列化 反序列化JSON
    /// <summary>
    /// 通过JSON 获得 数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static T GetObjByJson<T>(string name, string path) where T : new()
    {
        T t = new T();
        // For path "Saves" and name "a.json" this gives "Saves//a.json".
        string filePath = path + "//" + name;
        StreamReader sr = null;
        try
        {
            sr = File.OpenText(filePath);
        }
        catch
        {
            Debug.Log("路径不存在，请检查路径：" + path);
            // Any exception from opening the file lands here, so for a class T the caller gets
            // null; the log shows only the directory, not the file name.
            return default(T);
        }
        string strReader = sr.ReadToEnd();
        // Logs the whole file text before parsing.
        Debug.Log(strReader);
        sr.Close();
        sr.Dispose();
        // On success the parsed object replaces the T built at the start of the method.
        t =  JsonUtility.FromJson<T>(strReader);

        return t;
    
    }
    /// <summary>
    /// 通过JSON 保存 数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="t"></param>
    /// <param name="name"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static bool SaveObjInJson<T>(T t, string name, string path)
    {
        string filePath = path + "//" + name;
        string str = string.Empty;
        Debug.Log("path:" + filePath);
        StreamWriter sw;
        FileInfo fileInfo = new FileInfo(filePath);
        // Deleting an existing file and recreating it means the JSON always starts from an empty
        // file, with no leftover bytes from a longer old version.
        if (!fileInfo.Exists)
        {
            sw = fileInfo.CreateText();
        }
        else
        {
            fileInfo.Delete();
            sw = fileInfo.CreateText();
        }
        str = JsonUtility.ToJson(t);
        sw.Write(str);
        sw.Close();
        // Returns true whenever no exception escapes; failures in CreateText or Write propagate to
        // the caller instead of returning false.
        return true;
    }
    #endregion

    #region Xml序列化，不能反序列化泛型

    /// <summary>
    /// 通过Xml文件读取数据，转化为一个对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static T GetObjByXml<T>(string name,string path)
        where T:new()
    {
        // Returned as-is when the file is missing, so callers get an empty T rather than null.
        T t = new T();
        string pathStr = path + "//" + name;
        if (File.Exists(pathStr))
        {
            //实例化一个文件流--->与写入文件相关联
            // Disposed at the end of this block, also when Deserialize throws on a malformed file.
            using FileStream fs = new FileStream(pathStr, FileMode.Open);
            //实例化一个xml序列化实例
            XmlSerializer xs = new XmlSerializer(typeof(T));
            // A null XmlResolver keeps the reader from fetching any external resource the document
            // refers to.
            XmlReader reader = XmlReader.Create(fs, new XmlReaderSettings { XmlResolver = null });
            //开始反序列化
            t = (T)xs.Deserialize(reader);
            reader.Close();
            fs.Close();
            fs.Dispose();
        }
        else
        {
            Debug.Log("路径不存在，请检查路径："+path);
        }
        return t;
    }

    /// <summary>
    /// 通过Xml读取Resources文件的数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name"></param>
    /// <returns></returns>
    public static T GetObjByXmlInResource<T>(string name)
        where T : new()
    {
        T t = new T();
        // Resources.Load takes a path relative to a Resources folder with no extension, so name
        // must omit ".xml" or ".txt".
        string pathStr = "NORNEREN/DataConfig/" + name;

        TextAsset textAsset = Resources.Load<TextAsset>(pathStr);
        if (textAsset == null)
        {
            Debug.Log("filePath is null:" + pathStr);
            // A missing asset yields a default-constructed T, the same as GetObjByXml does for a
            // missing file.
            return t;
        }
        Stream ms = new MemoryStream(textAsset.bytes);
        //实例化一个xml序列化实例
        XmlSerializer xs = new XmlSerializer(typeof(T));
        XmlReader reader = XmlReader.Create(ms, new XmlReaderSettings { XmlResolver = null });
        //开始反序列化
        t = (T)xs.Deserialize(reader);
        // Exceptions from a malformed document are not caught and reach the caller.
        return t;

    }

    /// <summary>
    /// 通过Xml文件创建写入一个对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="t"></param>
    /// <param name="name"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static bool SaveObjInXml<T>(T t,string name,string path)
    {
        // Uses the same path rule and delete-then-recreate overwrite as SaveObjInJson.
        string pathStr = path + "//" + name;
        Debug.Log("path:"+pathStr);
        StreamWriter sw;
        FileInfo fileInfo = new FileInfo(pathStr);
        if (!fileInfo.Exists)
        {
            sw = fileInfo.CreateText();
        }
        else
        {
            fileInfo.Delete();
            sw = fileInfo.CreateText();
        }
        //实例化一个xml序列化实例
        XmlSerializer xs = new XmlSerializer(typeof(T));
        //将对象序列化xml文件输出
        xs.Serialize(sw, t);
        // Closing flushes the serialized XML to disk; the method then reports true, and any
        // earlier exception propagates instead.
        sw.Close();
        sw.Dispose();
        return true;
    }
    #endregion

}
