// Replacement for Curvy splines (FluffyUnderware.Curvy): a spline is its control points in order, joined by
// straight lines; a SplineController moves its transform along them by Speed each frame.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySpline : MonoBehaviour
    {
        private readonly List<CurvySplineSegment> controlPoints = new List<CurvySplineSegment>();

        public int ControlPointCount { get { return controlPoints.Count; } }

        public CurvySplineSegment Add()
        {
            var point = new GameObject("CP" + controlPoints.Count);
            point.transform.SetParent(transform);
            controlPoints.Add(point.AddComponent<CurvySplineSegment>());
            return controlPoints[controlPoints.Count - 1];
        }

        internal Vector3 PositionAt(float distance)
        {
            for (int i = 1; i < controlPoints.Count; i++)
            {
                Vector3 a = controlPoints[i - 1].transform.position;
                Vector3 b = controlPoints[i].transform.position;
                float length = Vector3.Distance(a, b);
                if (length > 0 && distance <= length) return Vector3.Lerp(a, b, distance / length);
                distance -= length;
            }
            return controlPoints.Count > 0 ? controlPoints[controlPoints.Count - 1].transform.position : transform.position;
        }
    }

    public class CurvySplineSegment : MonoBehaviour { }
}

namespace FluffyUnderware.Curvy.Controllers
{
    public class SplineController : MonoBehaviour
    {
        public CurvySpline Spline;
        public float Speed;
        public float AbsolutePosition;

        private void Update()
        {
            AbsolutePosition += Speed * Time.deltaTime;
            Refresh();
        }

        public void Refresh()
        {
            if (Spline != null) transform.position = Spline.PositionAt(AbsolutePosition);
        }
    }
}

namespace FluffyUnderware.Curvy.Generator.Modules
{
    public class BuildVolumeMesh : MonoBehaviour { }
}
