// Stand-in for UnityEngine.UI.Toggle: an on/off value that raises onValueChanged when it changes; a click flips it.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool on;
        private ToggleGroup toggleGroup;
        private ToggleEvent changed = new ToggleEvent();

        public ToggleEvent onValueChanged
        {
            get { return changed; }
            set { changed = value; }
        }

        public bool isOn
        {
            get { return on; }
            set { Set(value, true); }
        }

        /// <summary>The group in which at most one toggle is on.</summary>
        public ToggleGroup group
        {
            get { return toggleGroup; }
            set
            {
                if (toggleGroup != null)
                {
                    toggleGroup.UnregisterToggle(this);
                }
                toggleGroup = value;
                if (toggleGroup != null && IsActive())
                {
                    toggleGroup.RegisterToggle(this);
                    if (on)
                    {
                        toggleGroup.NotifyToggleOn(this);
                    }
                }
            }
        }

        private void Set(bool value, bool notify)
        {
            if (on == value)
            {
                return;
            }
            bool grouped = toggleGroup != null && toggleGroup.IsActive() && IsActive();
            // In a group that does not allow switching off, the only toggle on stays on.
            if (grouped && !value && !toggleGroup.allowSwitchOff && !toggleGroup.AnyOtherToggleOn(this))
            {
                return;
            }
            on = value;
            if (grouped && on)
            {
                toggleGroup.NotifyToggleOn(this);
            }
            if (notify)
            {
                changed.Invoke(on);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Unity also ignores clicks from any pointer button but the left one. This stub never
            // reads eventData.
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            isOn = !isOn;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (toggleGroup != null)
            {
                toggleGroup.RegisterToggle(this);
                if (on && toggleGroup.IsActive())
                {
                    toggleGroup.NotifyToggleOn(this);
                }
            }
        }

        protected override void OnDisable()
        {
            if (toggleGroup != null)
            {
                toggleGroup.UnregisterToggle(this);
            }
            base.OnDisable();
        }
    }
}
