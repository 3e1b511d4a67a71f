// Stand-in for QFramework's Singleton<T>: one lazily made instance per type, built through its non-public parameterless constructor.
using System;

namespace QFramework
{
    public abstract class Singleton<T> where T : Singleton<T>
    {
        private static T mInstance;
        private static readonly object mLock = new object();

        public static T Instance
        {
            get
            {
                lock (mLock)
                {
                    if (mInstance == null)
                    {
                        // Subclasses hide their constructor, so it is reached through reflection.
                        mInstance = (T)Activator.CreateInstance(typeof(T), true);
                        mInstance.OnSingletonInit();
                    }
                    return mInstance;
                }
            }
        }

        public virtual void OnSingletonInit()
        {
        }
    }
}
