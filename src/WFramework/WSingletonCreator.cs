using System;
using UnityEngine;

namespace WFramework
{
    /// <summary>
    /// Makes the instances of WSingleton and WMonoSingleton: the one already in the scene first (it holds
    /// the Inspector's data), else a new kept object named by WMonoSingletonPath or after the type.
    /// </summary>
    public static class WSingletonCreator
    {
        /// <summary>Set by unit tests, so that Dispose destroys at once.</summary>
        public static bool IsUnitTestMode { get; set; }

        public static T CreateMonoSingleton<T>() where T : MonoBehaviour, ISingleton
        {
            T instance = UnityEngine.Object.FindObjectOfType<T>();
            if (instance == null)
            {
                WMonoSingletonPath path = (WMonoSingletonPath)Attribute.GetCustomAttribute(typeof(T), typeof(WMonoSingletonPath));
                GameObject obj = new GameObject(path != null ? path.PathInHierarchy : typeof(T).Name);
                UnityEngine.Object.DontDestroyOnLoad(obj);
                instance = obj.AddComponent<T>();
            }
            instance.OnSingletonInit();
            return instance;
        }
    }
}
