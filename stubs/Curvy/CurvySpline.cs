// Stand-in for Curvy's CurvySpline (FluffyUnderware.Curvy): a path through its control points, which are
// the child objects carrying a CurvySplineSegment, in child order, joined by straight lines. A spline
// with fewer than two control points runs straight ahead along its object's forward axis without end.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySpline : MonoBehaviour
    {
        /// <summary>World positions of the control points, in order.</summary>
        internal List<Vector3> ControlPointPositions()
        {
            List<Vector3> points = new List<Vector3>();
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                CurvySplineSegment segment;
                if (child.gameObject.TryGetComponent(out segment))
                {
                    points.Add(child.position);
                }
            }
            return points;
        }

        /// <summary>Length in world units; infinite for a spline without control points.</summary>
        internal float Length
        {
            get
            {
                List<Vector3> points = ControlPointPositions();
                if (points.Count < 2)
                {
                    return float.PositiveInfinity;
                }
                float length = 0f;
                for (int i = 1; i < points.Count; i++)
                {
                    length += Vector3.Distance(points[i - 1], points[i]);
                }
                return length;
            }
        }

        /// <summary>
        /// The world position at the given distance from the start, and the direction of travel there.
        /// </summary>
        internal Vector3 InterpolateByDistance(float distance, out Vector3 tangent)
        {
            List<Vector3> points = ControlPointPositions();
            if (points.Count < 2)
            {
                tangent = transform.forward;
                return transform.position + tangent * distance;
            }
            for (int i = 1; i < points.Count; i++)
            {
                float segment = Vector3.Distance(points[i - 1], points[i]);
                if (segment <= 0f)
                {
                    continue;
                }
                tangent = (points[i] - points[i - 1]) / segment;
                if (distance <= segment || i == points.Count - 1)
                {
                    return points[i - 1] + tangent * Mathf.Min(distance, segment);
                }
                distance -= segment;
            }
            tangent = transform.forward;
            return points[0];
        }
    }

    /// <summary>
    /// Marks a child of a spline as one of its control points.
    /// </summary>
    public class CurvySplineSegment : MonoBehaviour
    {
    }
}
