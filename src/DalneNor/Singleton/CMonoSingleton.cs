namespace DalneNor.Singleton
{
    /// <summary>The framework's name for the games' shared MonoBehaviour singleton.</summary>
    public abstract class CMonoSingleton<T> : MonoSingleton<T> where T : UnityEngine.MonoBehaviour
    {
    }
}
