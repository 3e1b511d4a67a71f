// Stand-in for UnityEngine.UI.Selectable: the interactable flag.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        private bool canInteract = true;

        public bool interactable
        {
            get { return canInteract; }
            set { canInteract = value; }
        }

        /// <summary>False when this or an enclosing CanvasGroup turns interaction off.</summary>
        public virtual bool IsInteractable()
        {
            if (!canInteract)
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                // Unlike Unity, a group with ignoreParentGroups does not stop the walk, so
                // enclosing groups above it still count.
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.interactable)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
