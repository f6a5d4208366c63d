/*
 * When the player enters a Road-tagged trigger, it tells GameController it is ready and stops its
 * Rigidbody by turning off gravity and zeroing both velocities.
 */
using UnityEngine;

public class PlayerOnRoad : MonoBehaviour {

    [SerializeField]
    bool invincible;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Road"))
        {
            GameController.Instance.SetPlayerReady ();
            var rb = GetComponent<Rigidbody>();
            rb.useGravity = false;
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;

            // Invincible players lose their collider, so they get no later trigger or collision
            // events.
            if (invincible)
            {
                GetComponent<Collider>().enabled = false;
            }
        }
    }
}
