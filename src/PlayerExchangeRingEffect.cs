/*
 * Shows a ring sprite in a given colour that grows from zero to four times scale over one second
 * while fading out in 0.8 seconds, and hides it when the fade completes. It also plays a sound,
 * and OnSpawn hides the ring.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerExchangeRingEffect : MonoBehaviour
{
    [SerializeField]
    SpriteRenderer exchangeEffectSprite = null;

    [SerializeField]
    AudioClip soundEffect;

    void OnExchange(Color color)
    {
        // Resets the scale so a repeated exchange starts growing from nothing again.
        exchangeEffectSprite.transform.localScale = Vector3.zero;
        exchangeEffectSprite.color = color;
        var toColor = color;
        toColor.a = 0;
        exchangeEffectSprite.gameObject.SetActive(true);
        exchangeEffectSprite.transform.DOScale(Vector3.one * 4, 1);
        exchangeEffectSprite.DOColor(toColor, 0.8f).onComplete=() =>
        {
            exchangeEffectSprite.gameObject.SetActive(false);
        };
        AudioManager.PlayEffect(soundEffect);
    }

    void OnSpawn()
    {
        exchangeEffectSprite.gameObject.SetActive(false);
    }
}
