/*
 * Maps short asset names to Resources paths: paths as given, particle prefabs under Particles/, UI
 * prefabs under UI/ and the play mode's name, and sprites under the icon folder.
 */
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

        public GameObject CreateParticleSystem(string name)
        {
            return Resources.Load<GameObject>("Particles/" + name);
        }

        public GameObject CreateUI(string name, GameController.GamePlayMode mode)
        {
            // The mode enum's name becomes a folder, so StackingUp loads UI/StackingUp/ plus the
            // name.
            return Resources.Load<GameObject>("UI/" + mode + "/" + name);
        }

        public Sprite CreateSpriteObj(string name)
        {
            return Resources.Load<Sprite>(IconFolder + name);
        }
    }
}
