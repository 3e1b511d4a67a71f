using UnityEngine;

/// <summary>
/// The games' shared MonoBehaviour singleton: the component already in the scene, or one made on a new
/// object kept across scene loads. T may also be a library's plain MonoBehaviour (a timer manager).
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T mInstance;

    public static T Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so a scene change finds or makes a fresh one.
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<T>();
                if (mInstance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(obj);
                    mInstance = obj.AddComponent<T>();
                }
            }
            return mInstance;
        }
    }
}
