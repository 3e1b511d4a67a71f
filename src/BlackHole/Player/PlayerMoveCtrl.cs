using UnityEngine;

namespace BlackHole.Player
{
    /// <summary>
    /// The local player's input, the on-screen joystick: a finger dragged from where it touched down steers
    /// the hole, at full speed once the drag reaches the stick's radius.
    /// </summary>
    public class PlayerMoveCtrl : MonoBehaviour
    {
        private const float StickRadius = 100f;

        private BlackHoleCtrl m_BlackHoleCtrl;
        private Vector2 m_TouchStart;

        public void InitComponent(object owner)
        {
            m_BlackHoleCtrl = (BlackHoleCtrl)owner;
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
                // HoleMoveCtrl caps the stick at length 1, full speed.
                m_BlackHoleCtrl.Move((touch.position - m_TouchStart) / StickRadius);
            }
        }
    }
}
