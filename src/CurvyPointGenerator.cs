/*
 * Builds a road as control points on a Curvy spline, set around a circle of circlePathRadius
 * starting at startPoint and shifted by random amounts from the serialized ranges. Point creation
 * starts from the spline's current control point count, so a later call only adds the points still
 * missing up to initLength. Each new point depends on lastPoint, which moves forward with every
 * point added. The first eight points keep its height, the middle ones climb by random amounts and
 * tilt, and the last few lead back to startPoint. The road mesh is hidden at Start and shown again
 * by ShowRoad.
 */
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Generator.Modules;
using UnityEngine;

public class CurvyPointGenerator : MonoBehaviour
{

    [SerializeField] Transform startPoint;
    [SerializeField] Transform lastPoint;
    [SerializeField] Vector3 curvySegmentRangeStart;
    [SerializeField] Vector3 curvySegmentRangeEnd;
    [SerializeField] int initLength = 20;

    [SerializeField] Renderer roadMeshRenderer;
    [SerializeField] BuildVolumeMesh buildVolumeMesh;

    public float circlePathRadius = 100;

    public CurvySpline CurvySpline { get; private set; }

    private int CurvyPointCount { get { return CurvySpline.ControlPointCount; } }

    private float gencptimer = 0;

    private void Awake()
    {
       CurvySpline = GetComponent<CurvySpline>();
        
    }

    private void Start()
    {
        HideRoad();
    }

    public void SetRoadMaterial(Material mat)
    {
        roadMeshRenderer.material = mat;
    }

    public void GenerateCircleRoad()
    {
        GenerateCircleRoadPath(startPoint.localPosition, initLength, circlePathRadius);
    }

    public void ShowRoad()
    {
        roadMeshRenderer.gameObject.SetActive(true);
        roadMeshRenderer.enabled = true;
    }
    public void HideRoad()
    {
        roadMeshRenderer.gameObject.SetActive(false);
        roadMeshRenderer.enabled = false;
    }
    private void GenerateCircleRoadPath(Vector3 firstPoint, int points, float radius)
    {
        // The step is negative, so the angle decreases; with 20 points each step is -18 degrees.
        float div = -360.0f / points;
        // The center sits radius units along +x from the first point, so an angle of 180 degrees
        // would land back on firstPoint.x. The angle is stepped before its first use, so the first
        // generated point is at 162 degrees.
        Vector3 center = new Vector3(firstPoint.x + radius, 0, firstPoint.y) ;
        float a =  180;
        for (int i = CurvyPointCount; i < points; i++)
        {
            a += div;
            float radian = Mathf.Deg2Rad * a;
            float x = radius * Mathf.Cos(radian);
            float y = radius * Mathf.Sin(radian);
            Vector3 realPosition = new Vector3(x, 0, y) + center;
            GenerateNewPoint(realPosition);
            
        }
    }

    private void GenerateNewPoint(Vector3 basePoint)
    {
        basePoint.x += this.RandomRange(curvySegmentRangeStart.x, curvySegmentRangeEnd.x);
        Vector3 rotation = Vector3.zero;
        // The first eight points keep the previous height. Only points 6 and 7 of these get a
        // random z tilt.
        if(CurvyPointCount<8)
        {
            basePoint.y = lastPoint.localPosition.y;
            if(CurvyPointCount>5)
            {
                rotation.z = this.RandomRange(curvySegmentRangeStart.z, curvySegmentRangeEnd.z);
            }
        }
        else if (CurvyPointCount >  initLength- 6)
        {
            // With initLength 20, this branch covers counts 15 to 19. Counts 18 and 19 are placed
            // on startPoint, and count 18 is moved 100 back along z so the road comes in toward
            // it.
            if(CurvyPointCount>= initLength - 2)
            {
                basePoint = startPoint.localPosition;
                if (CurvyPointCount == initLength - 2)
                {
                    basePoint.z -= 100;
                }
            }
            else
            {
                // Counts 15 to 17 each move an eighth of the way from the previous height toward
                // startPoint's height.
                basePoint.y = Mathf.Lerp(lastPoint.localPosition.y, startPoint.localPosition.y, 0.125f);
            }
          
        }
        else
        {
            // Middle points climb or drop by a random amount relative to the previous point, so
            // the heights build up.
            basePoint.y = lastPoint.localPosition.y 
                + this.RandomRange(curvySegmentRangeStart.y, curvySegmentRangeEnd.y);
            rotation.z = this.RandomRange(curvySegmentRangeStart.z, curvySegmentRangeEnd.z);
        }
        // lastPoint moves to the new control point, so the next point's height is measured from
        // this one.
        lastPoint = CurvySpline.Add()
            .transform;
        lastPoint.transform.localPosition = basePoint;
        lastPoint.transform.localEulerAngles = rotation;
    }
}
