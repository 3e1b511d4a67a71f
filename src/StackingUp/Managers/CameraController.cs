/*
 * Moves the stacking game's camera: after FollowTarget, LateUpdate eases it to keep a fixed height
 * above the given block, x and z staying at the start position captured in Awake; ZoomOut and
 * ResetCamera stop following and place the camera at once.
 */
using UnityEngine;
using WFramework;

namespace StackingUp.Managers
{
    /// <summary>The stacking game's camera: it follows the top block up, and zooms out on the whole tower at the end.</summary>
    public class CameraController : WMonoSingleton<CameraController>
    {
        public float followSpeed = 2f;
        private Vector3 startPos;
        private Transform target;
        private bool isFollowing;
        private float offsetY;

        private void Awake()
        {
            startPos = transform.position;
        }

        private void LateUpdate()
        {
            if (isFollowing && target != null)
            {
                Vector3 goal = new Vector3(startPos.x, target.position.y + offsetY, startPos.z);
                // Easing by deltaTime times followSpeed covers a share of the remaining gap each
                // frame, about 4% at speed 2 and 0.02 s per frame.
                transform.position = Vector3.Lerp(transform.position, goal, Time.deltaTime * followSpeed);
            }
        }

        public void FollowTarget(Transform stack)
        {
            if (!isFollowing)
            {
                // The offset is measured only when following begins, so later blocks keep the same
                // gap.
                offsetY = transform.position.y - stack.position.y;
            }
            target = stack;
            isFollowing = true;
        }

        public void StopFollowTarget()
        {
            isFollowing = false;
        }

        /// <summary>Backs off from the tower's middle far enough to see it whole.</summary>
        public void ZoomOut()
        {
            isFollowing = false;
            float height = Mathf.Max(transform.position.y - startPos.y, 0f);
            // With the camera 10 above its start, it goes to start height plus 5 and backs 10
            // along its view direction.
            transform.position = new Vector3(startPos.x, startPos.y + height * 0.5f, startPos.z) - transform.forward * height;
        }

        public void ResetCamera()
        {
            isFollowing = false;
            target = null;
            transform.position = startPos;
        }

        public bool GetFollowStackStatus()
        {
            return isFollowing;
        }
    }
}
