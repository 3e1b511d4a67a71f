// Stand-in for UnityEngine.UI.InputField: holds the typed text and raises onValueChanged when it changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        private string typed = string.Empty;
        private OnChangeEvent changed = new OnChangeEvent();

        public OnChangeEvent onValueChanged
        {
            get { return changed; }
            set { changed = value; }
        }

        public string text
        {
            get { return typed; }
            set
            {
                string input = value ?? string.Empty;
                if (typed == input)
                {
                    return;
                }
                // Unlike Unity, no character limit, validation or single-line newline stripping is
                // applied before the text is stored.
                typed = input;
                changed.Invoke(typed);
            }
        }
    }
}
