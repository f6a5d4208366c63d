/*
 * Ties the round to motion along the spline: when the player becomes ready, speed goes to
 * initPlayerSpeed and view generation starts. GameOver sets speed to 0, stops generation and
 * broadcasts OnGameOver through the player's objects.
 */
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using UnityEngine;

public class CurvyMainGameController : GameController
{
    public static new CurvyMainGameController Instance { get { return (CurvyMainGameController)GameController.Instance; } }

    public CurvySpline roadPath;
    public SplineController playerSplineController;
    public float initPlayerSpeed = 10;

    [SerializeField] protected ViewsGeneratorManager viewsGeneratorManager;

    /// <summary>
    /// Writes both the spline controller and the player's PlayerMovement, so the two speeds stay
    /// equal.
    /// </summary>
    public float PlayerSplineSpeed
    {
        get { return playerSplineController.Speed; }
        set
        {
            playerSplineController.Speed = value;
            player.GetComponent<PlayerMovement>().PlayerSplineSpeed = value;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        onPlayerReady += OnPlayerReady;
    }

    private void OnPlayerReady(GameController sender, PlayerBase player)
    {
        PlayerSplineSpeed = initPlayerSpeed;
        viewsGeneratorManager.StartGenerateViews();
    }

    public void UpPlayersSpeed()
    {
        PlayerSplineSpeed += 1;
    }

    public virtual void GameOver()
    {
        // Acts only while Gaming, so a second call does nothing.
        if (!IsGaming)
        {
            return;
        }
        State = GameState.GameOver;
        PlayerSplineSpeed = 0;
        viewsGeneratorManager.StopGenerateViews();
        player.BroadcastMessage("OnGameOver", SendMessageOptions.DontRequireReceiver);
    }
}
