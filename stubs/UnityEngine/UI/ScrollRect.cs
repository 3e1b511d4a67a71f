// Stand-in for UnityEngine.UI.ScrollRect: a normalized position that raises onValueChanged when it changes, and
// follows the horizontal scrollbar that the scene links to it (nothing is drawn or dragged).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        // Set by the scene (the table names it as m_HorizontalScrollbar).
        private Scrollbar m_HorizontalScrollbar;
        private Vector2 position;
        private ScrollRectEvent changed = new ScrollRectEvent();

        public ScrollRectEvent onValueChanged
        {
            get { return changed; }
            set { changed = value; }
        }

        public Vector2 normalizedPosition
        {
            get { return position; }
            set
            {
                if (position == value)
                {
                    return;
                }
                position = value;
                changed.Invoke(position);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return position.x; }
            set { normalizedPosition = new Vector2(value, position.y); }
        }

        protected override void OnEnable()
        {
            if (m_HorizontalScrollbar != null)
            {
                m_HorizontalScrollbar.onValueChanged.AddListener(SetHorizontal);
            }
        }

        protected override void OnDisable()
        {
            if (m_HorizontalScrollbar != null)
            {
                m_HorizontalScrollbar.onValueChanged.RemoveListener(SetHorizontal);
            }
        }

        private void SetHorizontal(float value)
        {
            horizontalNormalizedPosition = value;
        }
    }
}
