// Stand-in for QFramework's MonoSingleton<T>: the component already in the scene, or one made on a new kept object.
using UnityEngine;

namespace QFramework
{
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T mInstance;

        public static T Instance
        {
            get
            {
                // A destroyed instance compares equal to null, so a scene change finds or makes a fresh one.
                if (mInstance == null)
                {
                    mInstance = Object.FindObjectOfType<T>();
                    if (mInstance == null)
                    {
                        GameObject obj = new GameObject(typeof(T).Name);
                        Object.DontDestroyOnLoad(obj);
                        mInstance = obj.AddComponent<T>();
                    }
                    mInstance.OnSingletonInit();
                }
                return mInstance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }
    }
}
