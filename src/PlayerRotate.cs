/*
 * Spins the object at rotateSpeed per second, scaled by the player's spline speed relative to the
 * initial speed, so it rotates only while the player moves.
 */
using UnityEngine;

public class PlayerRotate : MonoBehaviour
{
    [SerializeField]
    Vector3 rotateSpeed;

    [SerializeField]
    PlayerMovement playermovement;

    /// <summary>
    /// The value -1 makes Update read the controller's initial speed once, on its first frame.
    /// </summary>
    float basePlayerSpeed = -1f;

    void Update()
    {
        if (basePlayerSpeed < 0)
        {
            basePlayerSpeed = CurvyMainGameController.Instance.initPlayerSpeed;
        }
        var playerSpeed = playermovement.PlayerSplineSpeed;
        
        if (playerSpeed > 0)
            transform.Rotate(rotateSpeed * Time.deltaTime * playerSpeed / basePlayerSpeed);
    }
}
