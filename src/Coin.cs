/*
 * A collectible coin that hides its model, adds one to the HUD money and plays a collection effect
 * when a Player-tagged collider enters it; OnReset restores it for reuse.
 */
using UnityEngine;
public class Coin : MonoBehaviour
{
    [SerializeField] private AudioClip collectionEffect;
    [SerializeField] private GameObject collectionAnim;
    [SerializeField] private GameObject coin;

    private void Awake()
    {
        // Running OnReset here means a fresh coin starts visible, collidable and not following any
        // target.
        OnReset();
    }

    private void OnReset()
    {
        collectionAnim.SetActive(false);
        coin.SetActive(true);
        GetComponent<Collider>().enabled = true;
        GetComponent<TargetFollow>().StopFollow();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The collider is switched off first so the same coin cannot be counted twice before
            // it is reset.
            GetComponent<Collider>().enabled = false;
            coin.SetActive(false);
            MainGameController.Instance.gameHUD.AddMoney(1);
            PlayCollectAnim();
        }
    }
    private void PlayCollectAnim()
    {
        GetComponent<TargetFollow>().StopFollow();

        AudioManager.PlayEffect(collectionEffect);
        collectionAnim.SetActive(true);
        coin.SetActive(false);

        this.DelayInvoke(3,()=>
        {
            collectionAnim.SetActive(false);
            // Once the delayed action runs, the effect is hidden and the coin leaves its parent.
            transform.SetParent(null);
        });
    }
    public void StartFollow(Transform transform)
    {
        GetComponent<TargetFollow>().StartFollow(transform);
    }
}
