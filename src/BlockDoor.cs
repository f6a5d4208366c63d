/*
 * Ends the game when a Player-tagged collider enters this trigger during play, then plays a sound
 * through that collider's AudioSource.
 */
using UnityEngine;

public class BlockDoor : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (!GameController.Instance.IsGaming) return;

        if (other.CompareTag("Player"))
        {
            CurvyMainGameController.Instance.GameOver();
            AudioManager.PlayEffect(other.GetComponent<AudioSource>());
        }
    }
}
