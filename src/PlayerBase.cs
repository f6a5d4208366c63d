/*
 * On the OnGameOver broadcast, shows the ball's boom sphere.
 */
using UnityEngine;

public class PlayerBase : MonoBehaviour
{
    [SerializeField] private PlayerBoomSphereAnim boomSphereAnim;

    private void OnGameOver()
    {
        boomSphereAnim.gameObject.SetActive(true);
    }
}
