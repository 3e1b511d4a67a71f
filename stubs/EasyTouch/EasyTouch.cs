// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): the gesture of the current frame, worked out from
// UnityEngine.Input (touches, or mouse button 0 as one finger).
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    /// <summary>
    /// Reads UnityEngine.Input at most once a frame and caches the result by Time.frameCount, so
    /// every caller in the same frame gets the same Gesture object. Two or more touches give one
    /// gesture from the first two fingers, with position and delta averaged. One touch, or mouse
    /// button 0 with its delta taken from the previous mouse read, is sorted by phase into start,
    /// swipe, down or up.
    /// </summary>
    public class EasyTouch
    {
        public enum EvtType
        {
            None,
            On_TouchStart,
            On_TouchDown,
            On_TouchUp,
            On_Swipe,
            On_TouchStart2Fingers,
            On_TouchDown2Fingers,
            On_TouchUp2Fingers,
        }

        private static int sFrame = -1;
        private static Gesture sCurrent;
        private static Vector2 sLastMouse;

        /// <summary>
        /// The gesture under way this frame, or null when no finger is on the screen.
        /// </summary>
        public static Gesture current
        {
            get
            {
                if (sFrame != Time.frameCount)
                {
                    sFrame = Time.frameCount;
                    sCurrent = ReadInput();
                }
                return sCurrent;
            }
        }

        private static Gesture ReadInput()
        {
            int count = Input.touchCount;
            if (count >= 2)
            {
                Touch first = Input.GetTouch(0);
                Touch second = Input.GetTouch(1);
                Gesture g = new Gesture();
                g.touchCount = 2;
                g.position = (first.position + second.position) * 0.5f;
                g.deltaPosition = (first.deltaPosition + second.deltaPosition) * 0.5f;
                if (first.phase == TouchPhase.Began || second.phase == TouchPhase.Began)
                {
                    g.type = EvtType.On_TouchStart2Fingers;
                }
                else if (IsEnd(first.phase) || IsEnd(second.phase))
                {
                    g.type = EvtType.On_TouchUp2Fingers;
                }
                else
                {
                    g.type = EvtType.On_TouchDown2Fingers;
                }
                return g;
            }
            if (count == 1)
            {
                Touch touch = Input.GetTouch(0);
                return OneFinger(touch.phase, touch.position, touch.deltaPosition);
            }

            // No touch: mouse button 0 acts as one finger.
            Vector2 mouse = Input.mousePosition;
            Vector2 delta = mouse - sLastMouse;
            sLastMouse = mouse;
            if (Input.GetMouseButtonDown(0))
            {
                return OneFinger(TouchPhase.Began, mouse, Vector2.zero);
            }
            if (Input.GetMouseButtonUp(0))
            {
                return OneFinger(TouchPhase.Ended, mouse, delta);
            }
            if (Input.GetMouseButton(0))
            {
                return OneFinger(delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved, mouse, delta);
            }
            return null;
        }

        private static Gesture OneFinger(TouchPhase phase, Vector2 position, Vector2 delta)
        {
            Gesture g = new Gesture();
            g.touchCount = 1;
            g.position = position;
            g.deltaPosition = delta;
            if (phase == TouchPhase.Began)
            {
                g.type = EvtType.On_TouchStart;
            }
            else if (IsEnd(phase))
            {
                g.type = EvtType.On_TouchUp;
            }
            else if (phase == TouchPhase.Moved)
            {
                g.type = EvtType.On_Swipe;
            }
            else
            {
                g.type = EvtType.On_TouchDown;
            }
            return g;
        }

        private static bool IsEnd(TouchPhase phase)
        {
            return phase == TouchPhase.Ended || phase == TouchPhase.Canceled;
        }
    }

    public class Gesture
    {
        public EasyTouch.EvtType type = EasyTouch.EvtType.None;
        public int touchCount;
        public Vector2 position;
        public Vector2 deltaPosition;
    }
}
