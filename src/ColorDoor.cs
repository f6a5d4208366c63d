/*
 * Scores a player passing through a door whose color mark matches the player's, and ends the game
 * when the marks differ. A scored door turns its collider off, doubles its scale and fades its
 * color to transparent. An OnReset message turns the collider back on and restores scale and color
 * so the door can be used again. The static scoreAddition is shared by every door: a center pass
 * raises it, any other pass sets it back to 1. It sets the points added, the player's spline speed
 * and the sound pitch.
 */
using DG.Tweening;
using UnityEngine;
public class ColorDoor : MonoBehaviour
{
    public string colorName = "_TintColor";
    public float disappearTime = 0.2f;
    public static int scoreAddition = 0;

    private Renderer doorRenderer;
    private Color originColor;
    private Vector3 originScale;
    private AudioSource bubbleAudio;

    [SerializeField]
    private string playerMark;

    private void Awake()
    {
        doorRenderer = GetComponent<Renderer>();
        originScale = transform.localScale;
        bubbleAudio = GetComponent<AudioSource>();

        // The original color and scale are saved here so that OnReset can undo the fade and
        // growth.
        originColor = doorRenderer.material.GetColor(colorName);
    }

    private void OnReset()
    {

        GetComponent<Collider>().enabled = true;
        transform.localScale = originScale;
        doorRenderer.material.SetColor(colorName, originColor);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!GameController.Instance.IsGaming)
        {
            return;
        }
        if (other.CompareTag("Player"))
        {
            if (other.GetComponent<PlayerColorMark>().ColorMark.colorMark == playerMark)
            {
                // A matching mark counts as a non-center pass, so the shared combo drops back to
                // 1.
                TrigDoor(false);
            }
            else
            {
                CurvyMainGameController.Instance.GameOver();
                AudioManager.PlayEffect(other.GetComponent<AudioSource>());
            }
        }
    }

    public void TrigDoor(bool trigCenter)
    {
        Collider col = GetComponent<Collider>();
        // A turned-off collider marks a door that has already been passed, so calling this again
        // adds no score.
        if (!col.enabled)
        {
            return;
        }

        // Example: from 1, three center passes in a row give 2, 3, 4, and the next normal pass
        // gives 1 again.
        scoreAddition = trigCenter ? scoreAddition + 1 : 1;
        MainGameController.Instance.gameHUD.AddScore(scoreAddition);
        MainGameController.Instance.scoreAdditionAnim.ShowScoreAddtion(scoreAddition, trigCenter);
        
        CurvyMainGameController mainGame = MainGameController.Instance;
        mainGame.PlayerSplineSpeed = mainGame.initPlayerSpeed + scoreAddition;

        Color fadeColor = originColor;
        fadeColor.a = 0.0f;

        col.enabled = false;
        transform.DOScale(originScale * 2, disappearTime);

        if (bubbleAudio != null && AudioManager.IsSoundOn)
        {
            // A combo of 3 gives a pitch of 1.6, so longer combos sound higher.
            bubbleAudio.pitch = 1 + 0.2f * scoreAddition;
            bubbleAudio.Play();
        }

        doorRenderer.material.DOColor(fadeColor, colorName, disappearTime + 0.3f);
        transform.parent.BroadcastMessage("OnPlayerTrigDoor", SendMessageOptions.DontRequireReceiver);

    }
}
