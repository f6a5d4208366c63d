/*
 * Reacts only to GameOver-type bonus doors: it ends the game, plays a sound and tints the door
 * with blockColor.
 */
using UnityEngine;

public class BonusHandlerGameOver : BonusHandler
{
    [SerializeField] private AudioClip effectClip;
    [SerializeField] private Color blockColor;

    protected override void OnTrigBonus(BonusDoor bonusDoor)
    {
        if (bonusDoor.bonusType ==BonusDoor.BonusType.GameOver)
        {
            CurvyMainGameController.Instance.GameOver();
            AudioManager.PlayEffect(effectClip);
            bonusDoor.DoColor(blockColor);
        }
    }
}
