/*
 * Plays a one-shot burst. The sphere takes the player's material colour at 0.6 alpha, then fades
 * to transparent while growing to ten times unit scale over disappearTime, and deactivates itself
 * when the fade ends.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerBoomSphereAnim : MonoBehaviour
{
    Renderer sphereRenderer;

    [SerializeField]
    PlayerColorMark playerColorMark;

    [SerializeField]
    string colorName = "_TintColor";
    [SerializeField]
    float disappearTime = 0.6f;

    void Awake()
    {
        sphereRenderer = GetComponent<Renderer>();
        // Gives this renderer its own copy of the material so the tint change stays on this
        // sphere.
        sphereRenderer.material = new Material(sphereRenderer.material);
    }

    void Start()
    {
        var color = playerColorMark.ColorMark.PlayerMatColor;
        color.a = 0.6f;
        sphereRenderer.material.SetColor(colorName, color);
        color.a = 0;
        sphereRenderer.material.DOColor(color, colorName, disappearTime).onComplete = () => 
        {
            gameObject.SetActive(false);
        };
        transform.DOScale(Vector3.one * 10, disappearTime);
    }
}
