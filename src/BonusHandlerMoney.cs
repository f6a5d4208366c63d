/*
 * Handles Money-type bonus doors by adding the door's bonus to the stored player money, playing a
 * sound and the money animation, then shrinking the door away.
 */
using UnityEngine;
public class BonusHandlerMoney : BonusHandler
{
    [SerializeField] private AudioClip effectClip;

    protected override void OnTrigBonus(BonusDoor bonusDoor)
    {
        if (bonusDoor.bonusType == BonusDoor.BonusType.Money)
        {
            PlayerWarehouse.PlayerMoney += bonusDoor.bonus;
            AudioManager.PlayEffect(effectClip);
            MainGameController.Instance.moneyAdditionAnim.ShowMoneyAddtionAnim();
            bonusDoor.ScaleDisappear();
        }
    }
}
