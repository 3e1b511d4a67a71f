// Stand-in for UnityEngine.UI.Button: a click invokes onClick while the button is active and interactable.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent clicked = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return clicked; }
            set { clicked = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Unity also ignores clicks from any pointer button but the left one. This stub never
            // reads eventData.
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            clicked.Invoke();
        }
    }
}
