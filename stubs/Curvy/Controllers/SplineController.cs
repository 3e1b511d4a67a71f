// Stand-in for Curvy's SplineController (FluffyUnderware.Curvy.Controllers): every frame it moves its
// object along its spline by Speed (world units per second; negative runs backwards), facing the way
// the spline runs, and stops at either end.
using UnityEngine;

namespace FluffyUnderware.Curvy.Controllers
{
    public class SplineController : MonoBehaviour
    {
        private CurvySpline mSpline;
        private float mSpeed;
        private float mDistance;

        /// <summary>The spline to follow; setting one starts again from its beginning.</summary>
        public CurvySpline Spline
        {
            get { return mSpline; }
            set
            {
                mSpline = value;
                mDistance = 0f;
                Apply();
            }
        }

        public float Speed
        {
            get { return mSpeed; }
            set { mSpeed = value; }
        }

        private void Update()
        {
            if (mSpline == null)
            {
                return;
            }
            mDistance += mSpeed * Time.deltaTime;
            mDistance = Mathf.Clamp(mDistance, 0f, mSpline.Length);
            Apply();
        }

        private void Apply()
        {
            if (mSpline == null)
            {
                return;
            }
            Vector3 tangent;
            transform.position = mSpline.InterpolateByDistance(mDistance, out tangent);
            if (tangent != Vector3.zero)
            {
                transform.rotation = Quaternion.LookRotation(tangent);
            }
        }
    }
}
