/*
 * Every checkInterval seconds, switches its own object off once it is more than recycleDistance
 * from theObject; with no theObject, nothing happens.
 */
using UnityEngine;

public class RecycleDistanceItem : MonoBehaviour
{
    public enum DistanceCompare
    {
        Greater,
    }

    public enum RecycleType
    {
        Deactive,
    }

    public float checkInterval = 1;
    public float recycleDistance;
    public DistanceCompare distanceCompare;
    public RecycleType recycleType;
    public Transform theObject;

    private float checkTimer;

    private void Update()
    {
        checkTimer += Time.deltaTime;
        if (checkTimer < checkInterval || theObject == null)
        {
            return;
        }
        // Reset only after a check, so with checkInterval 1 the distance is tested about once a
        // second at any frame rate.
        checkTimer = 0;
        if (Vector3.Distance(transform.position, theObject.position) > recycleDistance)
        {
            gameObject.SetActive(false);
        }
    }
}
