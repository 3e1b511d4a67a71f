/*
 * Gives each MonoBehaviour type T one shared instance. GetInstance first looks for an existing T
 * in the loaded scenes; if there is none, it adds T to a host object that persists across scenes
 * and is found again by name for other types. It then calls Initialize on whichever instance it
 * found or created.
 */
using UnityEngine;

public class NORNEREN_MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour, NORNEREN_IInitialize
{
    private static readonly string m_addObjName = "MonoSigletonManager";
    private static GameObject m_addObj = null;
    private static T m_inistace = null;

    public static T GetInstance
    {
        get
        {
            // Unity's overloaded == treats a destroyed component as null, so a destroyed instance
            // is searched for or created again.
            if (m_inistace == null)
            {
                m_inistace = FindObjectOfType<T>();
                if (m_inistace == null)
                {
                    m_addObj = GameObject.Find(m_addObjName);
                    if (m_addObj == null)
                    {
                        m_addObj = new GameObject(m_addObjName);
                        DontDestroyOnLoad(m_addObj);
                    }
                    m_inistace = m_addObj.AddComponent<T>();
                }
                m_inistace.Initialize();
            }
            return m_inistace;
        }
    }

    public virtual void OnDestroy(){}
}
