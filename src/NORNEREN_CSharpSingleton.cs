/*
 * Lazily creates a single instance per type T on the first GetInstance access, calls its
 * Initialize, and hands that same object to every later caller.
 */
using UnityEngine;

/// <summary>
/// C# 单例
/// </summary>
/// <typeparam name="T"></typeparam>
public class NORNEREN_CSharpSingleton<T> where T : NORNEREN_IInitialize,new()
{ private static T m_instance = default(T);

    public static T GetInstance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new T();
                m_instance.Initialize();
            }
            return m_instance;
        }
    }
}
