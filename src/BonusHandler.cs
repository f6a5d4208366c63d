/*
 * Caches the required BonusDoor on Awake and, when the player triggers the door, hands it to the
 * virtual OnTrigBonus hook, which is empty here.
 */
using UnityEngine;

[RequireComponent(typeof(BonusDoor))]
public class BonusHandler : MonoBehaviour
{
    BonusDoor bonusDoor;

    void Awake()
    {
        bonusDoor = GetComponent<BonusDoor>();
    }

    private void OnPlayerTrigDoor()
    {
        OnTrigBonus(bonusDoor);
    }

    protected virtual void OnTrigBonus(BonusDoor bonusDoor)
    {
       
    }
}
