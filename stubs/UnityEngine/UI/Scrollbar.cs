// Stand-in for UnityEngine.UI.Scrollbar: a position within 0..1 that raises onValueChanged when it changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        private float current;
        private ScrollEvent changed = new ScrollEvent();

        public ScrollEvent onValueChanged
        {
            get { return changed; }
            set { changed = value; }
        }

        public float value
        {
            get { return current; }
            set
            {
                // Unlike Unity, there is no numberOfSteps rounding, and only the 0..1 clamp
                // applies.
                float clamped = Mathf.Clamp01(value);
                if (current == clamped)
                {
                    return;
                }
                current = clamped;
                changed.Invoke(current);
            }
        }
    }
}
