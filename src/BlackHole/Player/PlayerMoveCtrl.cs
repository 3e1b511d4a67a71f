using UnityEngine;

namespace BlackHole.Player
{
    /// <summary>
    /// The local player's input: a finger dragged from where it touched down steers the hole, as the
    /// on-screen joystick does.
    /// </summary>
    public class PlayerMoveCtrl : MonoBehaviour
    {
        private BlackHoleCtrl m_BlackHoleCtrl;
        private Vector2 m_TouchStart;

        public void InitComponent(object obj)
        {
            m_BlackHoleCtrl = (BlackHoleCtrl)obj;
        }

        private void Update()
        {
            if (m_BlackHoleCtrl == null || Input.touchCount == 0) return;
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                m_TouchStart = touch.position;
                return;
            }
            if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                m_BlackHoleCtrl.Move(touch.position - m_TouchStart);
            }
        }
    }
}
