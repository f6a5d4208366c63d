/*
 * A trigger at the door's middle that calls TrigDoor(true) when the player enters while its
 * collider is on; OnPlayerTrigDoor hides and disables it, and OnReset restores it.
 */
using UnityEngine;
public class DoorCenter : MonoBehaviour
{
    [SerializeField] private ColorDoor door;

    private void OnReset()
    {
        GetComponent<Collider>().enabled = true;
        GetComponent<Renderer>().enabled = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && GetComponent<Collider>().enabled)
        {
            door.TrigDoor(true);

        }
    }

    private void OnPlayerTrigDoor()
    {
        GetComponent<Collider>().enabled = false;
        GetComponent<Renderer>().enabled = false;
    }
}
