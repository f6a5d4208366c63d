/*
 * Handles Score-type bonus doors: the door shrinks away, a sound plays, and the bonus is added to
 * the HUD score and shown by the score animation.
 */
using UnityEngine;

public class BonusHandlerScore : BonusHandler
{
    [SerializeField] private AudioClip effectClip;

    protected override void OnTrigBonus(BonusDoor bonusDoor)
    {
        if (bonusDoor.bonusType == BonusDoor.BonusType.Score)
        {
            bonusDoor.ScaleDisappear();
            AudioManager.PlayEffect(effectClip);
            MainGameController.Instance.gameHUD.AddScore(bonusDoor.bonus);
            MainGameController.Instance.scoreAdditionAnim.ShowScoreAddtion(bonusDoor.bonus, true);
        }
    }
}
