/*
 * A second lazily created MonoBehaviour singleton base, which WObjectPool and CSVReader inherit
 * from. Instance builds the object through WSingletonCreator on first use or after destruction.
 * OnDestroy clears the reference. Dispose destroys the object, or in unit-test mode the object and
 * all its ancestors at once.
 */
using UnityEngine;
namespace WFramework
{
    /// <summary>
    /// 用继承泛型的方式避免反射问题
    /// </summary>
    // mono版本的
    public class WSingleton<T> : MonoBehaviour, ISingleton where T : WSingleton<T>
    {
        protected static T mInstance;
        public  WSingleton() { }

        public static T Instance
        {
            get
            {
                // A destroyed Unity object also counts as null here, so a new instance is created
                // in its place.
                if (mInstance == null)
                {
                    mInstance = WSingletonCreator.CreateMonoSingleton<T>();
                }
                return mInstance;
            }
        }
        public virtual void OnSingletonInit()
        {
        }
        public virtual void Dispose()
        {
            //这里要区分为真正的单元测试与假编辑器单元测试
            if (WSingletonCreator.IsUnitTestMode)
            {
                // Destroys each level from this object up to the root immediately, then resets the
                // reference itself.
                var transform = this.transform;
                while (transform != null)
                {

                    var parent = transform.parent;
                    DestroyImmediate(transform.gameObject);
                    transform = parent;
                }
                mInstance = default(T);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        protected virtual void OnDestroy()
        {
            mInstance = null;
        }
    }
}
