/*
 * Holds the current controller and steps its state from PrepareThings to Gaming to GameOver.
 * SetPlayerReady acts only in PrepareThings and fires onPlayerReady on that step.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public enum GameState
    {
        PrepareThings,
        Gaming,
        GameOver,
    }

    public static GameController Instance { get; private set; }

    public PlayerBase player;

    public event System.Action<GameController, PlayerBase> onPlayerReady;

    public GameState State { get; protected set; }

    public bool IsGaming { get { return State == GameState.Gaming; } }

    protected virtual void Awake()
    {
        // A later Awake replaces the instance.
        Instance = this;
        State = GameState.PrepareThings;
    }

    public void SetPlayerReady()
    {
        if (State != GameState.PrepareThings)
        {
            return;
        }
        State = GameState.Gaming;
        if (onPlayerReady != null)
        {
            onPlayerReady(this, player);
        }
    }
}
