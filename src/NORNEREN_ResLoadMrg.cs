/*
 * Loads config tables as protobuf-net binary files from StreamingAssets/DataConfig.
 * ReadOneDataConfig gets a stream through GetDataFileStream, which builds the path with
 * NORNEREN_ProjectPath, and deserializes the whole file into T. Initialize and UnInitialize exist
 * only to satisfy the singleton's interface and do nothing.
 */
using UnityEngine;
/// <summary>
/// 资源加载管理
/// </summary>
public class NORNEREN_ResLoadMrg : NORNEREN_CSharpSingleton<NORNEREN_ResLoadMrg>, NORNEREN_IInitialize
{
    public void Initialize()
    {
        return;
    }

    #region 从本地读取二进制数据
    /// <summary>
    /// 读取数据表
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T ReadOneDataConfig<T>(string FileName)
    {
        System.IO.FileStream fileStream = GetDataFileStream(FileName);
        if(fileStream!=null)
        {
            // Deserializes the entire stream into one T object.
            T d = ProtoBuf.Serializer.Deserialize<T>(fileStream);
            fileStream.Close();
            return d;
        }
        // A missing file gives default(T), which is null for a class T.
        return default(T);
    }

    /// <summary>
    /// 得到数据文件
    /// </summary>
    /// <returns></returns>
    System.IO.FileStream GetDataFileStream(string fileName)
    {
        string path = NORNEREN_CSharpSingleton<NORNEREN_ProjectPath>.GetInstance.ConfigPath(fileName);
        // Returns null instead of throwing for a missing file, so ReadOneDataConfig can fall back
        // to default(T).
        if (System.IO.File.Exists(path))
        {
            return new System.IO.FileStream(path, System.IO.FileMode.Open);
        }
        return null;
    }

    #endregion


    public void UnInitialize()
    {
        return;
    }
}
