using UnityEngine;

namespace DalneNor.Base
{
    public static class UITools
    {
        /// <summary>A copy of the template under the parent.</summary>
        public static GameObject CreateGameObject(GameObject template, GameObject parent)
        {
            return Object.Instantiate(template, parent.transform);
        }
    }
}
