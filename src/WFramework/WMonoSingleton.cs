/*
 * Defines a lazily created MonoBehaviour singleton base, plus attributes that carry a hierarchy
 * path. Instance creates the object through WSingletonCreator on first access, and again after the
 * instance is destroyed. OnDestroy clears the static reference. Dispose destroys the object; in
 * unit-test mode it destroys the object and every ancestor at once and clears the reference
 * itself.
 */
using System;
using UnityEngine;


namespace WFramework
{
    /// <summary>
    /// 指定单例在场景层级中的路径
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class WMonoSingletonPath : Attribute
    {
        private string mPathInHierarchy;

        public WMonoSingletonPath(string pathInHierarchy)
        {
            mPathInHierarchy = pathInHierarchy;
        }

        public string PathInHierarchy
        {
            get { return mPathInHierarchy; }
        }
    }
    /// <summary>
    /// 标记MonoSingleton的类
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class WMonoSingletonAttribute : WMonoSingletonPath
    {
        /// <summary>
        /// Adds nothing to WMonoSingletonPath and only passes the path through.
        /// </summary>
        public WMonoSingletonAttribute(string pathInHierarchy) : base(pathInHierarchy)
        {
        }
    }
    /// <summary>
    /// Mono Singleton.
    /// </summary>
    public abstract class WMonoSingleton<T> : MonoBehaviour, ISingleton where T : WMonoSingleton<T>
    {
        protected static T mInstance;
        /// <summary>
        /// 获取实例
        /// </summary>
        public static T Instance
        {
            get
            {
                // Unity overloads == so that a destroyed object compares equal to null, which
                // makes access after destruction create a fresh instance.
                if (mInstance == null)
                {
                    mInstance = WSingletonCreator.CreateMonoSingleton<T>();
                }
                return mInstance;
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void OnSingletonInit()
        {
        }
        /// <summary>
        /// 供子类重写
        /// </summary>
        public virtual void Dispose()
        {
            //这里要区分为真正的单元测试与假编辑器单元测试
            if (WSingletonCreator.IsUnitTestMode)
            {
                // Walks from this object up to the root and destroys each level. DestroyImmediate
                // removes each one right away instead of at the end of the frame.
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
        /// <summary>
        /// 销毁
        /// </summary>
        protected virtual void OnDestroy()
        {
            // Clears the reference, so the next Instance access builds a new singleton.
            mInstance = null;
        }
    }
}
