/*
 * Eases toward a target while one is set, covering followSpeed × deltaTime of the gap each frame:
 * 10 × 1/30 covers a third. Lerp clamps at 1, so a frame longer than 0.1 s snaps onto the target.
 */
using UnityEngine;

public class TargetFollow : MonoBehaviour
{
    [SerializeField] private float followSpeed = 10;

    private Transform target;

    public void StartFollow(Transform target)
    {
        this.target = target;
    }

    public void StopFollow()
    {
        target = null;
    }

    private void Update()
    {
        if (target != null)
        {
            transform.position = Vector3.Lerp(transform.position, target.position, followSpeed * Time.deltaTime);
        }
    }
}
