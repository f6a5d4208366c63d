/*
 * When the player touches an exchangeable ball, it copies this ball's color mark onto the player
 * and broadcasts OnExchange with that color.
 */
using UnityEngine;
public class ExchangeBall : MonoBehaviour
{
    [SerializeField]private PlayerColorMark.MarkInfo playerColorMark;
    public bool exchangable = true;
    private void OnTriggerEnter(Collider other)
    {
        if (exchangable&&other.CompareTag("Player"))
        {
            // Notifying the parent first clears exchangable on every ball in the set, so only one
            // exchange happens per reset.
            transform.parent.GetComponent<ExchangeBalls>().SendMessage("OnBallExchanged");
            other.GetComponent<PlayerColorMark>().ColorMark = playerColorMark;
            other.BroadcastMessage("OnExchange" ,playerColorMark.PlayerMatColor);
        }
    }
}
