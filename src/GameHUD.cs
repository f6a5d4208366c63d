/*
 * Keeps the round's score in memory and shows it on every add, while money goes straight into the
 * saved total.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameHUD : MonoBehaviour
{
    [SerializeField] private Text scoreText;

    private int score;

    public int Score { get { return score; } }

    public void AddScore(int value)
    {
        score += value;
        scoreText.text = score.ToString();
    }

    public void AddMoney(int value)
    {
        PlayerWarehouse.PlayerMoney += value;
    }
}
