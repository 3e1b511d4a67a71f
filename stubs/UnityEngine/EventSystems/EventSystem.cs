// Stand-in for UnityEngine.EventSystems.EventSystem: the current event system and the selected object.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private GameObject selected;

        /// <summary>The last enabled event system, or null when the scene has none.</summary>
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject
        {
            get { return selected; }
        }

        public void SetSelectedGameObject(GameObject selectedObject)
        {
            selected = selectedObject;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            current = this;
        }

        protected override void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
            base.OnDisable();
        }
    }
}
