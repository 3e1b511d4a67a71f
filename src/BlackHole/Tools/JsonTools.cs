/*
 * Loads JSON configuration text from Resources and maps it into classes with LitJson. Raw text is
 * cached per file name in one static dictionary shared by every caller. Each file is therefore
 * loaded from Resources once, but it is parsed again on every call. The file name is the target
 * type's name. LoadJsonData returns the single entry under a given top-level key, while
 * LoadAllJsonData maps every top-level key to an instance of T.
 */
using System.Collections.Generic;
using BlackHole.Global;
using LitJson;
using UnityEngine;

namespace BlackHole.Tools
{
    public static class JsonTools
    {
        /// <summary>
        /// Keyed by type name and holding unparsed text; nothing here ever removes an entry.
        /// </summary>
        private static readonly Dictionary<string, string> jsonDic = new Dictionary<string, string>();

        /// <summary>
        /// Returns the cached text if present. Otherwise it loads the TextAsset at
        /// AppConst.jsonFilePath formatted with the name and caches it. An empty name returns null
        /// without loading.
        /// </summary>
        private static string ReadFile(string name)
        {
            if (jsonDic.ContainsKey(name))
            {
                return jsonDic[name];
            }

            if (!string.IsNullOrEmpty(name))
            {
                var jsonFile = Resources.Load<TextAsset>(string.Format(AppConst.jsonFilePath, name));
                // If the asset is missing, Resources.Load returns null and this line throws
                // NullReferenceException, which the public loaders log and rethrow.
                var jsonText = jsonFile.text;
                jsonDic.Add(name, jsonText);
                return jsonText;
            }

            return null;
        }

        /// <summary>
        /// 加载配置文件文件
        /// 请保证你的配置文件只有一个json（这是默认规则，如果你的json是特殊类型，请自己修改规则写逻辑）
        /// </summary>
        /// <param name="keyStr">json文件的键名</param>
        /// <typeparam name="T">json文件类的名称</typeparam>
        /// <returns>解析后的json类</returns>
        public static T LoadJsonData<T>(string keyStr) where T : class, new()
        {
            // A class named ItemConfig, for example, reads the file named ItemConfig through the
            // path format.
            string jsonName = typeof(T).Name;

            //如果字典中有该json对象则直接放回，无需反复解析
            if (jsonDic.ContainsKey(jsonName))
            {
                string tempJson = jsonDic[jsonName];
                return ReadJsonObject<T>(tempJson, keyStr);
            }

            // Any failure while reading or parsing is logged with the type name and rethrown
            // unchanged.
            try
            {
                string jsonFile = ReadFile(jsonName);
                return ReadJsonObject<T>(jsonFile, keyStr);
            }
            catch (System.Exception)
            {
                Debug.LogError("Error with named : " + jsonName);
                throw;
            }
        }

        /// <summary>
        ///  加载配置文件文件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <exception cref="System.Exception"></exception>
        public static Dictionary<string, T> LoadAllJsonData<T>() where T : class, new()
        {
            string jsonName = typeof(T).Name;

            string jsonFile = null;
            if (jsonDic.ContainsKey(jsonName))
            {
                jsonFile = jsonDic[jsonName];
            }


            try
            {
                // The text always comes from ReadFile, which serves the cache or loads the asset.
                jsonFile = ReadFile(jsonName);
            }
            catch (System.Exception)
            {
                Debug.LogError("Error with named : " + jsonName);
                throw;
            }

            // The root must be a JSON object. Each top-level key becomes a dictionary key, and its
            // value is re-serialised with ToJson and mapped to T. An empty object yields an empty
            // dictionary.
            JsonData allJsonObj = JsonMapper.ToObject(jsonFile);
            string[] keys = new string[allJsonObj.Keys.Count];
            Dictionary<string, T> dic = new Dictionary<string, T>();
            allJsonObj.Keys.CopyTo(keys, 0);
            for (int i = 0; i < keys.Length; i++)
            {
                T tempObj = new T();
                tempObj = JsonMapper.ToObject<T>(allJsonObj[keys[i]].ToJson());
                dic.Add(keys[i], tempObj);
            }

            return dic;
        }

        /// <summary>
        /// 加载Json文件为某个类
        /// </summary>
        /// <param name="jsonFile">json文件</param>
        /// <param name="keyStr">在Json文件里的key</param>
        /// <typeparam name="T">希望序列化为类的名称</typeparam>
        /// <returns></returns>
        private static T ReadJsonObject<T>(string jsonFile, string keyStr) where T : new()
        {
            T t = new T();

            var jsonData = JsonMapper.ToObject(jsonFile);
            // Only the value under keyStr is mapped. For example, keyStr "1001" on {"1001":{...}}
            // converts just that inner object.
            if (jsonData.ContainsKey(keyStr))
            {
                t = JsonMapper.ToObject<T>(jsonData[keyStr].ToJson());
                return t;
            }

            // When keyStr is not a top-level key, the result is the default, which is null for
            // class types.
            return default(T);
        }
    }
}
