/*
 * A door that, while the game is running, reacts once to the Player entering its trigger. It
 * disables its collider, hides the question mark and broadcasts OnPlayerTrigDoor to every object
 * under its parent. Awake caches the renderer, the scale and the shader color so that OnReset can
 * restore them. ScaleDisappear tweens the door to twice its scale while fading the color's alpha
 * to zero.
 */
using UnityEngine;
using DG.Tweening;

public class BonusDoor : MonoBehaviour
{
    public enum BonusType
    {
        GameOver,
        Money,
        Score,
    }

    public BonusType bonusType;

    public int bonus;
    public string bonusInfo;

    Renderer doorRenderer;
    Color originColor;
    Vector3 originScale;

    [SerializeField]
    GameObject questionMark;

    public string colorName = "_TintColor";
    public float disappearTime = 0.2f;

    void Awake()
    {
        doorRenderer = GetComponent<Renderer>();
        originScale = transform.localScale;
        originColor = doorRenderer.material.GetColor(colorName);
    }

    void OnReset()
    {
        GetComponent<Collider>().enabled = true;
        transform.localScale = originScale;
        doorRenderer.material.SetColor(colorName, originColor);
        ShowQuestionMark(true);
    }

    public void ShowQuestionMark(bool value)
    {
        questionMark.SetActive(value);
    }

    void OnTriggerEnter(Collider other)
    {
        if (!GameController.Instance.IsGaming) return;

        if (other.CompareTag("Player"))
        {
            TrigDoor(false);
        }
    }

    public void TrigDoor(bool trigCenter)
    {
        var collider = GetComponent<Collider>();
        // A disabled collider marks a door that has already fired, so repeat calls return early
        // until OnReset enables the collider again.
        if (!collider.enabled) return;
        collider.enabled = false;
        ShowQuestionMark(false);

        transform.parent.BroadcastMessage("OnPlayerTrigDoor", SendMessageOptions.DontRequireReceiver);
    }

    public void ScaleDisappear()
    {
        var color = originColor;
        color.a = 0;
        // Scale and color tweens share disappearTime, so with 0.2 the door doubles in size and
        // becomes fully transparent over the same 0.2 seconds.
        transform.DOScale(originScale * 2, disappearTime);
        DoColor(color);
    }

    public void DoColor(Color color)
    {
        doorRenderer.material.DOColor(color, colorName, disappearTime);
    }
}
