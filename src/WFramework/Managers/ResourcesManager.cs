using UnityEngine;

namespace WFramework.Managers
{
    /// <summary>Loads (does not instantiate) assets from Resources; the pools spawn them by their asset names.</summary>
    public class ResourcesManager : WSingleton<ResourcesManager>
    {
        private const string IconFolder = "SWJM/Icons/";

        public GameObject CreateGameObject(string path)
        {
            return Resources.Load<GameObject>(path);
        }

        public Sprite CreateSpriteObj(string name)
        {
            return Resources.Load<Sprite>(IconFolder + name);
        }
    }
}
