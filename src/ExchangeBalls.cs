/*
 * Manages a set of exchange balls. OnReset places each ball at a distinct random stored position
 * and grows it in with DOTween. The first exchange turns all of them off and shrinks them away.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
public class ExchangeBalls : MonoBehaviour
{
    [SerializeField] private Vector3[] ballsLocalPositions;
    [SerializeField] private ExchangeBall[] balls;


    private void OnBallExchanged()
    {
        foreach(var ball in balls)
        {
            // Clearing exchangable on every ball stops the remaining balls from triggering a
            // second exchange.
            ball.exchangable = false;
            ball.transform.DOScale(Vector3.zero,0.3f);
        }
    }

    private void OnReset()
    {
        List<Vector3> list = new List<Vector3>(ballsLocalPositions);
        for (int i = 0; i < balls.Length; i++)
        {
            int pos = this.RandomRange(0, list.Count);
            Vector3 ballPos = list[pos];

            balls[i].gameObject.SetActive(true);
            balls[i].transform.localPosition = ballPos;
            // Scale starts at zero so the tween can grow the ball in, and exchangable is restored
            // for the new round.
            balls[i].transform.localScale = Vector3.zero;
            balls[i].transform.DOScale(Vector3.one, 0.5f);
            balls[i].exchangable = true;
            list.RemoveAt(pos);
        }
    }
}
