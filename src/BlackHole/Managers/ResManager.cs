/*
 * Loads assets from Unity Resources: a ResType picks an AppConst folder prefix, and either one
 * asset of type T is loaded from prefix plus name, or all assets of type T under the prefix. Both
 * methods are static, so callers need no instance.
 */
using BlackHole.Global;
using QFramework;
using UnityEngine;

namespace BlackHole.Managers
{
    /// <summary>
    /// 资源管理器
    /// </summary>
    public class ResManager
    {
        public ResManager() { }

        /// <summary>
        /// 加载资源
        /// </summary>
        public static T LoadRes<T>(ResType type, string name) where T : Object
        {
            T resultObj = null;
            string path = null;

            if (!string.IsNullOrEmpty(name))
            {
                switch (type)
                {
                    case ResType.UIPrefab:
                        // The name is appended with no separator added, so any trailing slash must
                        // already be part of the AppConst prefix.
                        path = AppConst.UIPrefabLoadPath + name;
                        break;
                    case ResType.BlackHolePrefab:
                        path = AppConst.blackHolePrefabLoadPath + name;
                        break;
                    case ResType.BlackHoleAnimPrefab:
                        path = AppConst.blackHoleAnimPrefabLoadPath + name;
                        break;
                    case ResType.ScenePrefab:
                        path = AppConst.scenePrefabLoadPath + name;
                        break;
                    case ResType.AudioPrefab:
                        path = AppConst.audioPrefabLoadPath + name;
                        break;
                    case ResType.PlayerSprite:
                        path = AppConst.playerSpriteLoadPath + name;
                        break;
                    case ResType.Sprite:
                        path = AppConst.spriteLoadPath + name;
                        break;
                    case ResType.Audio:
                        path = AppConst.audiosLoadPath + name;
                        break;
                    case ResType.Materials:
                        path = AppConst.materialLoadPath + name;
                        break;
                    default:
                        break;
                }

                // For example, ResType.Sprite with name "x" loads AppConst.spriteLoadPath + "x" as
                // type T, and Resources.Load returns null if nothing of that type exists there.
                resultObj = Resources.Load<T>(path);
            }
            return resultObj;
        }

        /// <summary>
        /// Covers the same types as LoadRes except BlackHolePrefab and BlackHoleAnimPrefab, which
        /// have no case here and reach the default with path null.
        /// </summary>
        public static T[] LoadAllRes<T>(ResType type) where T : Object
        {
            T[] resultObjArray = null;
            string path = null;

            switch (type)
            {
                case ResType.UIPrefab:
                    path = AppConst.UIPrefabLoadPath;
                    break;
                case ResType.ScenePrefab:
                    path = AppConst.scenePrefabLoadPath;
                    break;
                case ResType.AudioPrefab:
                    path = AppConst.audioPrefabLoadPath;
                    break;
                case ResType.PlayerSprite:
                    path = AppConst.playerSpriteLoadPath;
                    break;
                case ResType.Sprite:
                    path = AppConst.spriteLoadPath;
                    break;
                case ResType.Audio:
                    path = AppConst.audiosLoadPath;
                    break;
                case ResType.Materials:
                    path = AppConst.materialLoadPath;
                    break;
                default:
                    break;
            }

            // Resources.LoadAll returns every asset of type T at that folder path, or an empty
            // array when none match.
            resultObjArray = Resources.LoadAll<T>(path);

            return resultObjArray;
        }
    }
}
