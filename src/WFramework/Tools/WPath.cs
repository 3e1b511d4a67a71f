/*
 * Builds folder paths: per-platform asset bundle output folders under StreamingAssets, the source
 * bundle folder under the project data path, a JSON folder under persistent data, and fixed paths
 * for generated code.
 */
using UnityEngine;
namespace WFramework.Tools
{
    public class WPath
    {
        public WPath()
        {
        }

        /// <summary>
        /// AB包导出路径
        /// </summary>
        /// <param name="platform">平台</param>
        /// <returns></returns>
        public static string ABBuildOutPutDir(RuntimePlatform platform)
        {
            string outputPath = null;
            // Android, iOS, Windows and macOS each map to a subfolder, and each editor shares its
            // player's folder. Any other platform returns null, so callers must check the result.
            switch (platform)
            {
                case RuntimePlatform.Android:
                    outputPath = Application.streamingAssetsPath + "/WAB/Android";
                    break;
                case RuntimePlatform.IPhonePlayer:
                    outputPath = Application.streamingAssetsPath + "/WAB/iOS";
                    break;
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.WindowsEditor:
                    outputPath = Application.streamingAssetsPath + "/WAB/Windows";
                    break;
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.OSXEditor:
                    outputPath = Application.streamingAssetsPath + "/WAB/OSX";
                    break;
            }
            return outputPath;
        }

        /// <summary>
        /// 资源路径
        /// </summary>
        public static string SrcABDir => Application.dataPath + "/Res/WAB";
        /// <summary>
        /// 文件路径
        /// </summary>
        public static string JsonFilePath
        {
            get
            {
                // Ends with a slash, so a file name can be appended directly.
                return Application.persistentDataPath + "/Res/Json/";

            }
        }

        /// <summary>
        /// 生成Modules的路径
        /// </summary>
        public static string CreateModulesPath => "Assets/WFramework/Framework/Modules/"; 
        /// <summary>
        /// 生成UI的存放路径
        /// </summary>
        public static string CreateUIPath => string.Empty; 
    }
}
