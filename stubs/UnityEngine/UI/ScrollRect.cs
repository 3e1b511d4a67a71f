// Stand-in for UnityEngine.UI.ScrollRect: a normalized position that raises onValueChanged when it changes, and
// follows the horizontal and vertical scrollbars that the scene links to it (nothing is drawn or dragged). As in Unity,
// a vertical position of 1 is the top, where the content starts.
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
        private Scrollbar m_VerticalScrollbar;
        private bool m_Horizontal = true;
        private bool m_Vertical = true;
        private Vector2 position = new Vector2(0f, 1f);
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

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public float verticalNormalizedPosition
        {
            get { return position.y; }
            set { normalizedPosition = new Vector2(position.x, value); }
        }

        public float horizontalNormalizedPosition
        {
            get { return position.x; }
            set { normalizedPosition = new Vector2(value, position.y); }
        }

        /// <summary>
        /// Unity keeps both scrollbars in step with the position as the content moves; this stub
        /// writes a scrollbar value only here, and only for the vertical one, so later position
        /// changes leave both scrollbars where they were.
        /// </summary>
        protected override void OnEnable()
        {
            if (m_HorizontalScrollbar != null)
            {
                m_HorizontalScrollbar.onValueChanged.AddListener(SetHorizontal);
            }
            if (m_VerticalScrollbar != null)
            {
                m_VerticalScrollbar.value = position.y;
                m_VerticalScrollbar.onValueChanged.AddListener(SetVertical);
            }
        }

        protected override void OnDisable()
        {
            if (m_HorizontalScrollbar != null)
            {
                m_HorizontalScrollbar.onValueChanged.RemoveListener(SetHorizontal);
            }
            if (m_VerticalScrollbar != null)
            {
                m_VerticalScrollbar.onValueChanged.RemoveListener(SetVertical);
            }
        }

        private void SetHorizontal(float value)
        {
            horizontalNormalizedPosition = value;
        }

        private void SetVertical(float value)
        {
            verticalNormalizedPosition = value;
        }
    }
}
