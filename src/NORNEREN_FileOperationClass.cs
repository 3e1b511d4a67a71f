using System.IO;
/// <summary>
/// 文件操作类
/// </summary>
public static class NORNEREN_FileOperationClass
{
    /// <summary>
    /// 文件夹是否存在
    /// </summary>
    /// <param name="path">Path.</param>
    /// <param name="isCreate">If set to <c>true</c> is create.</param>
    public static bool ExistFolder(string path, bool isCreate = false)
    {
        bool isExist = false;
        if (Directory.Exists(path))
        {
            isExist = true;
        }
        // The return value reports whether the folder existed before the call. When it gets
        // created here, the call still returns false.
        if (isCreate && !isExist)
        {
            Directory.CreateDirectory(path);
        }
        return isExist;
    }

    /// <summary>
    /// 文件是否存在
    /// </summary>
    /// <param name="path">Path.</param>
    /// <param name="isCreate">If set to <c>true</c> is create.</param>
    public static bool ExistFile(string path, bool isCreate = false)
    {
        bool isExist = false;
        if (File.Exists(path))
        {
            isExist = true;
        }
        if (isCreate && !isExist)
        {
            // Dispose releases the handle so the empty file can be opened right away. The parent
            // folder must already exist.
            File.Create(path).Dispose();
        }
        return isExist;
    }
}
