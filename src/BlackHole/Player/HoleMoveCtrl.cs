/*
 * Moves a hole across the ground each frame by its level's speed, with x and z clamped to ±210 and
 * height never changed. A player steers with OnHoleMove, an AI sets a target with OnHoleMoveAI
 * that Update walks toward until arrival, and OnFollowHole takes one step per call; InitComponent
 * must run first, since speed is read from the owner's HoleData.
 */
using UnityEngine;
using UnityEngine.Events;

namespace BlackHole.Player
{
    /// <summary>
    /// Moves the hole on the ground at its level's speed, inside the ±210 world: by a direction (the
    /// player's stick, full speed at length 1), to a point (the AI, called back on arrival), or after another hole.
    /// </summary>
    public class HoleMoveCtrl : MonoBehaviour, IHoleMoveCtrl
    {
        private const float WorldBoundary = 210f;

        private BlackHoleCtrl m_BlackHoleCtrl;
        private Vector3? m_Target;
        private UnityAction m_OnArrived;

        public void InitComponent(object owner)
        {
            m_BlackHoleCtrl = (BlackHoleCtrl)owner;
        }

        private float Step
        {
            // Distance for this frame: a speed of 10 at 0.02 s per frame gives 0.2 units.
            get { return (float)m_BlackHoleCtrl.HoleData.CurrentHoleData.Speed * Time.deltaTime; }
        }

        private void MoveBy(Vector3 delta)
        {
            Vector3 p = transform.position + delta;
            transform.position = new Vector3(Mathf.Clamp(p.x, -WorldBoundary, WorldBoundary), p.y, Mathf.Clamp(p.z, -WorldBoundary, WorldBoundary));
        }

        public void OnHoleMove(Vector2 dir)
        {
            if (m_BlackHoleCtrl == null || dir == Vector2.zero) return;
            Vector3 move = new Vector3(dir.x, 0f, dir.y);
            // Input longer than 1 is shortened to 1, so (1, 1) moves at full speed rather than
            // 1.41 times it; (0.5, 0) moves at half speed.
            MoveBy((move.magnitude > 1f ? move.normalized : move) * Step);
        }

        public void OnHoleMoveAI(Vector3 target, float distance, UnityAction onArrived)
        {
            m_Target = target;
            m_OnArrived = onArrived;
        }

        public void OnFollowHole(Transform target)
        {
            MoveTowards(target.position);
        }

        private bool MoveTowards(Vector3 target)
        {
            Vector3 flat = new Vector3(target.x - transform.position.x, 0f, target.z - transform.position.z);
            // Within one step the hole lands exactly on the target instead of overshooting, and
            // the true result signals arrival.
            if (flat.magnitude <= Step)
            {
                MoveBy(flat);
                return true;
            }
            MoveBy(flat.normalized * Step);
            return false;
        }

        private void Update()
        {
            if (m_Target == null || m_BlackHoleCtrl == null) return;
            if (MoveTowards(m_Target.Value))
            {
                // The callback is cleared before it runs, so it may set a new target without that
                // target being wiped.
                UnityAction arrived = m_OnArrived;
                m_Target = null;
                m_OnArrived = null;
                if (arrived != null) arrived();
            }
        }
    }
}
