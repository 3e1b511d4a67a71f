// Stand-in for UnityEngine.UI.Slider: a value kept within minValue..maxValue that raises onValueChanged when it changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float low;
        private float high = 1f;
        private float current;
        private SliderEvent changed = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return changed; }
            set { changed = value; }
        }

        public float minValue
        {
            get { return low; }
            set
            {
                low = value;
                Set(current);
            }
        }

        public float maxValue
        {
            get { return high; }
            set
            {
                high = value;
                Set(current);
            }
        }

        public virtual float value
        {
            get { return current; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            // Unlike Unity, there is no wholeNumbers rounding. Reversed bounds are swapped here,
            // where Unity passes them to Mathf.Clamp as they are.
            float clamped = Mathf.Clamp(input, Mathf.Min(low, high), Mathf.Max(low, high));
            if (current == clamped)
            {
                return;
            }
            current = clamped;
            changed.Invoke(current);
        }
    }
}
